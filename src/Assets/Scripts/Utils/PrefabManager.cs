/*
 * Holds scene-assigned prefab references for track sections, pickups, obstacles and players, and
 * resolves a short section id string to the matching section prefab. Awake keeps the object alive
 * across scene loads and publishes it through the static instanse field, which other code reads,
 * for example to look up PlayerStructures by player id. Ids are grouped by a two-letter theme
 * prefix. Pre-end and end ids also stamp a direction code on the prefab's WorldSectionTrigger
 * before it is returned, and ids with no exact match fall back to the first prefab of their theme.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PrefabManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so any instance that wakes later overwrites it.
	/// </summary>
	public static PrefabManager instanse;
	/// <summary>
	/// The order of each section array must match the positions hard-coded in GetPrefabBySectionID.
	/// Holloway, oxford, tower bridge and camden use indices 0 to 7, saint james park 0 to 6 and
	/// mall 0 to 5.
	/// </summary>
	public GameObject[] holloway_section_prefabs, saint_james_park_section_prefabs;
	public GameObject[] oxford_section_prefabs, tower_bridge_section_prefabs, camden_section_prefabs, mall_section_prefabs;
	public GameObject coin, magnet, ballStack, tutorialPoint, whistle, speedBooster, shield, x2Coins;

	[Header("BLOCKS")]
	public GameObject Ars_Bus;
	public GameObject Ars_Car1;
	public GameObject Ars_Car2;
	public GameObject Ars_Car3;
	public GameObject Ars_Car4;
	public GameObject Ars_Car_Police;
	public GameObject Ars_Taxi;
	public GameObject Ars_Truck1;
	public GameObject Ars_Truck2;
	public GameObject Ars_Truck3;
	public GameObject Ars_Truck4;
	public GameObject Ars_Truck5;
	public GameObject Ars_Van1;
	public GameObject Ars_Van2;
	public GameObject Ars_Van_Police;

	public GameObject Ars_Roadblock_Slide;
	public GameObject Ars_RoadBlock_Jump;
	public GameObject Ars_Camera_Post;
	public GameObject Ars_Flag_Rope;
	public GameObject Ars_Spaceship;
	public GameObject Ars_Roadblock_3_Lane;

	public GameObject Ars_Garden;
	public GameObject Ars_Garden1;
	public GameObject Ars_Clothes_Cart;
	public GameObject Ars_Clothes_Stall;
	public GameObject Ars_Concrete_Truck1;
	public GameObject Ars_Concrete_Truck2;
	public GameObject Ars_Bush1;
	public GameObject Ars_Bush2;
	public GameObject Ars_Bush3;
	public GameObject Ars_Bush4;
	public GameObject Ars_FoodVan;
	public GameObject Ars_GarbageTruck;
	public GameObject Ars_HotDogStall;
	public GameObject Ars_Icecream_Stall;
	public GameObject Ars_Tree1;
	public GameObject Ars_Tree2;
	

	
	public PlayerStructure chosenPlayer;
	/// <summary>
	/// Indexed directly by player id, both in ChoosePlayer and in notification scheduling, so each
	/// list position must equal its player id.
	/// </summary>
	public List<PlayerStructure> PlayerStructures;
	public GameObject PlayerPrefab, BenchPlayerPrefab;
	
	public GameObject cupItemElement;

	public GameObject FriendItemElement;

	void Awake()
	{
		// Keeps these references available after scene changes.
		DontDestroyOnLoad(gameObject);
		instanse = this;
	}
	
	/// <summary>
	/// An id outside the list throws ArgumentOutOfRangeException.
	/// </summary>
	public void ChoosePlayer(int playerID)
	{
		this.chosenPlayer = PlayerStructures[playerID];
	}
	
	/// <summary>
	/// Exact ids are checked one theme after another, and the comparison is case-sensitive; a null
	/// id throws at the first Equals. The explicit branches read through instanse while the
	/// fallback reads this instance's own fields, and these are the same object once Awake has set
	/// instanse to the live instance.
	/// </summary>
	public GameObject GetPrefabBySectionID(string id)
	{
		if (id.Equals("hrstr")) {
			return instanse.holloway_section_prefabs [0];
		} else if (id.Equals("hraly")) {
			return instanse.holloway_section_prefabs [1];
		} else if (id.Equals("hrcrs")) {
			return instanse.holloway_section_prefabs [2];
		} else if (id.Equals("hrtr")) {
			return instanse.holloway_section_prefabs [3];
		} else if (id.Equals("hrtl")) {
			return instanse.holloway_section_prefabs [4];
		} else if (id.Equals("hrex")) {
			return instanse.holloway_section_prefabs [5];
		} else if (id.Equals("hrpreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.holloway_section_prefabs [6], 10);
		} else if (id.Equals("hrend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.holloway_section_prefabs [7], 11);
		}
				
		if (id.Equals("spstr")) {
			return instanse.saint_james_park_section_prefabs [0];
		} else if (id.Equals("spen")) {
			return instanse.saint_james_park_section_prefabs [1];
		} else if (id.Equals("spbridge")) {
			return instanse.saint_james_park_section_prefabs [2];
		} else if (id.Equals("sphouse")) {
			return instanse.saint_james_park_section_prefabs [3];
		} else if (id.Equals("spex")) {
			return instanse.saint_james_park_section_prefabs [4];
		} else if (id.Equals("sppreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.saint_james_park_section_prefabs [5], 10);
		} else if (id.Equals("spend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.saint_james_park_section_prefabs [6], 11);
		}
				
		if (id.Equals("osstr")) {
			return instanse.oxford_section_prefabs [0];
		} else if (id.Equals("osaly")) {
			return instanse.oxford_section_prefabs [1];
		} else if (id.Equals("oscrs")) {
			return instanse.oxford_section_prefabs [2];
		} else if (id.Equals("ostr")) {
			return instanse.oxford_section_prefabs [3];
		} else if (id.Equals("ostl")) {
			return instanse.oxford_section_prefabs [4];
		} else if (id.Equals("osex")) {
			return instanse.oxford_section_prefabs [5];
		} else if (id.Equals("ospreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.oxford_section_prefabs [6], 10);
		} else if (id.Equals("osend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.oxford_section_prefabs [7], 11);
		}
				
		if (id.Equals("tben")) {
			return instanse.tower_bridge_section_prefabs [0];
		} else if (id.Equals("tbempty")) {
			return instanse.tower_bridge_section_prefabs [1];
		} else if (id.Equals("tbex1")) {
			return instanse.tower_bridge_section_prefabs [2];
		} else if (id.Equals("tbex2")) {
			return instanse.tower_bridge_section_prefabs [3];
		} else if (id.Equals("tbex3")) {
			return instanse.tower_bridge_section_prefabs [4];
		} else if (id.Equals("tbstr")) {
			return instanse.tower_bridge_section_prefabs [5];
		} else if (id.Equals("tbpreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.tower_bridge_section_prefabs [6], 10);
		} else if (id.Equals("tbend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.tower_bridge_section_prefabs [7], 11);
		}
				
		if (id.Equals("ctstr")) {
			return instanse.camden_section_prefabs [0];
		} else if (id.Equals("ctaly")) {
			return instanse.camden_section_prefabs [1];
		} else if (id.Equals("cttr")) {
			return instanse.camden_section_prefabs [2];
		} else if (id.Equals("cttl")) {
			return instanse.camden_section_prefabs [3];
		} else if (id.Equals("ctex1")) {
			return instanse.camden_section_prefabs [4];
		} else if (id.Equals("ctex2")) {
			return instanse.camden_section_prefabs [5];
		} else if (id.Equals("ctpreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.camden_section_prefabs [6], 10);
		} else if (id.Equals("ctend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.camden_section_prefabs [7], 11);
		}
				
		if (id.Equals("msstr")) {
			return instanse.mall_section_prefabs [0];
		} else if (id.Equals("msaly")) {
			return instanse.mall_section_prefabs [1];
		} else if (id.Equals("msex1")) {
			return instanse.mall_section_prefabs [2];
		} else if (id.Equals("msex2")) {
			return instanse.mall_section_prefabs [3];
		} else if (id.Equals("mspreend")) {//PRE END SECTION
			return this.SetAsPreOrEnd (instanse.mall_section_prefabs [4], 10);
		} else if (id.Equals("msend")) {//END SECTION
			return this.SetAsPreOrEnd (instanse.mall_section_prefabs [5], 11);
		}
				
		// Unmatched ids go by their prefix: "osxyz" gives "os" and returns
		// oxford_section_prefabs[0], and an unknown prefix falls back to holloway. An id shorter
		// than two characters throws here.
		string sub = id.Substring (0, 2);
		GameObject[] objs;
		if (sub.Equals("hr")) {
			objs = holloway_section_prefabs;
		} else if (sub.Equals("sp")) {
			objs = saint_james_park_section_prefabs;
		} else if (sub.Equals("os")) {
			objs = oxford_section_prefabs;
		} else if (sub.Equals("tb")) {
			objs = tower_bridge_section_prefabs;
		} else if (sub.Equals("ms")) {
			objs = mall_section_prefabs;
		} else if (sub.Equals("ct")) {
			objs = camden_section_prefabs;
		} else {
			objs = holloway_section_prefabs;
		}

		return objs[0];
	}

	/// <summary>
	/// Writes to the component on the referenced object itself, so the direction stays on that
	/// object and is carried into anything instantiated from it afterward. Every theme uses the
	/// same two codes.
	/// </summary>
	private GameObject SetAsPreOrEnd(GameObject section, int direction)
	{
		section.GetComponentInChildren<WorldSectionTrigger> ().direction = direction; // 10 = PRE END; 11 = END
		return section;
	}
}
