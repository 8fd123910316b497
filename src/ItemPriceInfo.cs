/*
 * Serializable pairing of an integer id with a long price.
 */
using UnityEngine;

[System.Serializable]
public class ItemPriceInfo {
	public int id;
	public long price;

	/// <summary>
	/// Fields stay zero until assigned.
	/// </summary>
	public ItemPriceInfo(){
		
	}
}
