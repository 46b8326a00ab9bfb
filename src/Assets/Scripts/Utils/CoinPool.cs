/*
 * Reuses coin objects: GetCoin reactivates the first inactive pooled coin, or else instantiates
 * PrefabManager's coin at the origin and adds it to the pool. A coin becomes reusable once it is
 * deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinPool : MonoBehaviour {

	public static CoinPool _;

	List<GameObject> coins = new List<GameObject>();

	void Awake () {
		_ = this;
	}

	public GameObject GetCoin () {
		foreach (GameObject coin in coins) {
			if (!coin.activeSelf) {
				coin.SetActive(true);
				return coin;
			}
		}
		GameObject newCoin = Object.Instantiate(PrefabManager.instanse.coin, Vector3.zero, Quaternion.identity) as GameObject;
		coins.Add(newCoin);
		return newCoin;
	}
}
