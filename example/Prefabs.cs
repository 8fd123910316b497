/*
 * Registers, under Resources paths, the objects the scripts load at run time. These are 34 blank
 * Sprites for heads, levels, honors, bows and arrows, four bird prefabs, one archer for each of
 * eight people ids, and one arrow for each of five arrow ids. The prefab paths come from CommUtil,
 * and each archer and arrow is named after the last segment of its path. Birds and arrows get
 * their trigger boxes through SceneSetup.Trigger.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
    /// <summary>The prefabs and art that the scripts load through Resources.Load.</summary>
    public static class Prefabs
    {
        public static void Register()
        {
            // Art: a blank placeholder Sprite for each path.
            string[] art = Enumerable.Range(1, 8).Select(i => "Head/head" + i)
                .Concat(Enumerable.Range(1, 7).Select(i => "Dengji/dengji" + i))
                .Concat(new[] { "Month", "Season", "Year" }.SelectMany(p => Enumerable.Range(1, 3).Select(i => "Dengji/honor" + p + i)))
                .Concat(new[] { "", "2", "3", "4", "5" }.SelectMany(i => new[] { "Gong/gong" + i, "Gong/arrow" + i }))
                .ToArray();
            // 8 heads + 7 levels + 9 honors (3 periods × 3) + 10 bow and arrow sprites = 34. The
            // empty suffix gives "Gong/gong" and "Gong/arrow".
            foreach (string path in art) Resources.Register(path, new Sprite(path));

            Resources.Register("Home/AdsHomeManager", Add<AdsHomeManager>("AdsHomeManager").gameObject);
            Resources.Register("Home/YearJZ", Add<Image>("YearJZ").gameObject);

            Resources.Register("Prefab/Bird/LittleBird", Bird<LittleBird>("LittleBird"));
            Resources.Register("Prefab/Bird/BlueBird", Bird<BlueBird>("BlueBird"));
            Resources.Register("Prefab/Bird/BlackBird", Bird<BlackBird>("BlackBird"));
            Resources.Register("Prefab/Bird/RedBird", Bird<RedBird>("RedBird"));

            // Eight archer ids and five arrow ids, matching the eight ShopRoleItem and five
            // ShopArrowItem entries that SceneSetup builds in the Shop.
            for (long id = 0; id < 8; id++)
            {
                string path = CommUtil.GetPrefabPeopleName(id);
                // A path ending in "/X" registers an object named "X".
                Resources.Register(path, Person(path.Substring(path.LastIndexOf('/') + 1)));
            }
            for (long id = 0; id < 5; id++)
            {
                string path = CommUtil.GetArrowType(id);
                Resources.Register(path, Arrow(path.Substring(path.LastIndexOf('/') + 1)));
            }
        }

        /// <summary>A bird: flying it is hit through its polygon, resting through its box; its danger
        /// zone shows while it rests.</summary>
        private static GameObject Bird<T>(string name) where T : BaseBird
        {
            GameObject root = Obj(name);
            root.tag = Tags.Bird;
            root.AddComponent<Animator>();
            root.AddComponent<AudioSource>();
            root.AddComponent<AudioSource>();
            root.AddComponent<PolygonCollider2D>();
            // The polygon collider is on and the box collider starts disabled, which is the flying
            // state the summary above describes.
            root.AddComponent<BoxCollider2D>().enabled = false;
            T bird = root.AddComponent<T>();
            bird.footPoint = Obj("foot", root.transform).At(0, -0.5f).transform;
            // The danger zone starts hidden, is tagged DangerZone and has a 4 × 4 trigger box.
            bird.idleDanger = Obj("idleDanger", root.transform, false);
            bird.idleDanger.tag = Tags.DangerZone;
            SceneSetup.Trigger(bird.idleDanger, 4, 4);
            bird.normalEyes = Add<SpriteRenderer>("eyes", root.transform).gameObject;
            bird.dangerEyes = Add<SpriteRenderer>("dangerEyes", root.transform, false).gameObject;
            bird.dangerSpriteEyes = new[] { bird.dangerEyes.GetComponent<SpriteRenderer>() };
            bird.changeRenders = new[] { Add<SpriteRenderer>("body", root.transform) };
            // Only RedBird gets a trail renderer, held in its particleSystem field.
            if (bird is RedBird red) red.particleSystem = Add<SpriteRenderer>("trail", root.transform);
            return root;
        }

        /// <summary>An archer: the body that walks and aims, its name, and its arrow pool's manager.</summary>
        private static GameObject Person(string name)
        {
            GameObject root = Obj(name);
            root.tag = Tags.Player;
            PeopleAI ai = root.AddComponent<PeopleAI>();
            // PeopleAI sits on the root and PeopleAction on the child "body". Both the AI and the
            // arrow manager point to that body.
            PeopleAction body = Add<PeopleAction>("body", root.transform);
            body.gameObject.AddComponent<Animator>();
            body.gameObject.AddComponent<AudioSource>();
            body.colorBodys = new[] { body.gameObject.AddComponent<SpriteRenderer>() };
            body.shootState = Obj("shootState", body.transform).At(0, 1).transform;
            body.arrowTop = Add<SpriteRenderer>("arrowTop", body.shootState).gameObject.At(1, 0.5f).transform;
            body.gongSprites = new[] { Add<SpriteRenderer>("gong", body.shootState) };
            body.head = Obj("head", body.transform).At(0, 1.8f).transform;
            // Both name TextMeshes sit under body. Game.Show therefore finds a PeopleAction above
            // them and prints the archer line instead of these texts.
            body.nameObj = NameText("name", body.transform);
            body.nameShadow = NameText("nameShadow", body.transform);
            body.shadowObj = Obj("shadow", body.transform).transform;

            ArrowManager arrows = Add<ArrowManager>("arrows", root.transform);
            arrows.peopleAction = body;
            // Fifteen hidden path points and a hidden line renderer belong to the arrow manager.
            arrows.paths = Enumerable.Range(0, 15).Select(i => Obj("path" + i, arrows.transform, false).transform).ToArray();
            arrows.lineRender = Add<LineRenderer>("line", arrows.transform, false);
            ai.peopleAction = body;
            ai.arrowManager = arrows;
            ai.notAIHiddens = new[] { Obj("youMark", body.transform).At(0, 3.5f) };
            return root;
        }

        private static Transform NameText(string name, Transform parent)
        {
            GameObject text = Obj(name, parent).At(0, 3);
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
            return text.transform;
        }

        private static GameObject Arrow(string name)
        {
            GameObject root = Obj(name);
            root.tag = Tags.Arrow;
            root.AddComponent<SpriteRenderer>();
            root.AddComponent<ArrowShoot>();
            // A 1.2 × 0.4 trigger box. Game.Show lists every active object carrying ArrowShoot as
            // an arrow.
            SceneSetup.Trigger(root, 1.2f, 0.4f);
            return root;
        }
    }
}
