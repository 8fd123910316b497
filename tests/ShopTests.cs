/*
 * Drives the shop in the Home scene through Session: it clicks controls by name, waits, and reads
 * UI texts, request counts and GameParam.userInfo after a fresh login. One test takes a bow
 * purchase through a failed send, a retry and a refusal for lack of gold. The other buys a role
 * and a bow with granted gold, then checks that a timed game uses them and reports them.
 */
using UnityEngine;

/// <summary>The shop through the real Home scene and the server stand-in.</summary>
public class ShopTests
{
    [Fact]
    public void BuyABowWithEnoughGoldRetryAFailedRequestAndBeRefusedWithout()
    {
        using var s = new Session();
        s.Login().Do("click Shop.OpenShop", "wait 0.5");
        Assert.Equal("100", s.Text("Shop/goldNum"));
        Assert.Equal(Session.Lang(LangKey.InUsing), s.Text("Shop/ShopArrowItem0/usingObj/Text"));
        s.Do("click ShopArrowItem#2.ChangeArrow");
        Assert.Equal("PHOENIX", s.Text("Shop/detail/detailName"));
        Assert.Equal("ACC : + 20%", s.Text("Shop/detail/detailJzd"));
        Assert.Equal("100 GOLD", s.Text("Shop/detail/detailPrice"));

        string server = Constants.UrlServer;
        // Points the server at a local address where the send fails, as the next assertions
        // expect; the real URL is kept in server.
        Constants.UrlServer = "http://127.0.0.1:9";
        s.Do("click Shop.Buy", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.IsSendDataFailed), s.Text("Shop/detail/detailTip"));
        Assert.Equal(Session.Lang(LangKey.PlayRetry), s.Text("Shop/detail/retryBtn/Text"));
        // Restored before the retry, or the second Buy fails too and later tests keep the changed
        // URL.
        Constants.UrlServer = server;
        s.Do("click Shop.Buy", "wait 0.5");
        Assert.Equal(Session.Lang(LangKey.BuySuccess), s.Text("Shop/detail/detailTip"));
        // The bow costs 100 and the player starts with 100, so a successful buy leaves 0.
        Assert.Equal("0", s.Text("Shop/goldNum"));
        Assert.Equal(Session.Lang(LangKey.InUsing), s.Text("Shop/ShopArrowItem1/usingObj/Text"));

        s.Do("click Shop.CloseDetail", "click ShopArrowItem#3.ChangeArrow", "click Shop.Buy");
        Assert.Equal(Session.Lang(LangKey.NotEnoughGold), s.Text("Shop/detail/detailTip"));
        // Only the retry reached the server: the failed send went elsewhere and the refused buy
        // sent nothing.
        Assert.Equal(1, s.Requests("/shop/buyArrow.do"));
        // Logging in again reloads userInfo, so these checks read the server's stored state.
        s.Login();
        Assert.True(CommUtil.CheckBitValue(GameParam.userInfo.buyArrowFlg, 1));
        Assert.False(CommUtil.CheckBitValue(GameParam.userInfo.buyArrowFlg, 2));
        Assert.Equal(0, GameParam.userInfo.goldNum);
    }

    [Fact]
    public void SwitchOwnedRolesAndTheNextGamePlaysAndSendsThoseInUse()
    {
        using var s = new Session();
        s.Login();
        // A posted result grants 500 gold so the role and bow below are affordable.
        s.Post("/game/sendGameResult.do", "gameType", "LimitTime", "uid", GameParam.userInfo.userId + "", "useArrowId", "0",
            "useRoleId", "0", "levelScore", "0", "goldScore", "500", "gameScore", "0");
        s.Login().Do("click Shop.OpenShop", "wait 0.5", "click ShopRoleItem#2.ChangeRole", "click Shop.Buy", "wait 0.5", "click Shop.CloseDetail");
        Assert.Equal(1, GameParam.userInfo.lastUseRoleId);
        s.Do("click ShopRoleItem#1.ChangeRole");
        Assert.Equal(0, GameParam.userInfo.lastUseRoleId);
        Assert.False(s.Get<Shop>().detailObj.activeSelf);
        s.Do("click ShopRoleItem#2.ChangeRole", "click ShopArrowItem#3.ChangeArrow", "click Shop.Buy", "wait 0.5", "click Shop.CloseDetail");
        Assert.Equal(Session.Lang(LangKey.InUsing), s.Text("Shop/ShopRoleItem1/usingObj/Text"));
        Assert.Equal(Session.Lang(LangKey.InUsing), s.Text("Shop/ShopArrowItem2/usingObj/Text"));

        s.Do("click BackGroundFront.HideBackGround", "click HomeManager.GoToLimitTimeModel", "wait 13");
        PeopleAction player = PlayTests.Player();
        // Power and jzd come from the role and bow in use, here role 1 and bow 2.
        Assert.Equal(CommUtil.GetPowerByRole(1) + CommUtil.AddPowerByGong(2), player.power);
        Assert.Equal(Constants.ArrowDefaultJzd - CommUtil.GetJzdByGong(2), player.jzd);
        Assert.Equal("Gong/gong3", player.gongSprites[0].sprite.name);
        while (player.myScore < 50) PlayTests.Hit(s, PlayTests.Birds().First());
        // Meanwhile the server's record of the bow in use changes, so that only the result sets it back.
        s.Post("/shop/buyArrow.do", "uid", GameParam.userInfo.userId + "", "arrowId", "1");
        // Waits out the timed game so it sends its result, which makes two with the earlier post.
        s.Do("wait 190");
        Assert.Equal(2, s.Requests("/game/sendGameResult.do"));
        s.Login();
        // Both ids match what the game sent, not the bow posted during play.
        Assert.Equal(1, GameParam.userInfo.lastUseRoleId);
        Assert.Equal(2, GameParam.userInfo.lastUseArrowId);
    }
}
