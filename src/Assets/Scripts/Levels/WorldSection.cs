/*
 * Places one section's collectables and obstacles as children of objectsContainer, working from
 * records parsed from level JSON. PlaceObjects passes each non-empty list to PlaceCollectables or
 * PlaceObstacles. Both convert a record's raw x and z into local coordinates: x is divided by 10
 * and snapped by GetObjectXPos, and z is divided by 10 and negated. Each created object is stored
 * back in the record's ObjectOnScene. Coins come from CoinPool, while other collectables and all
 * obstacles are instantiated from PrefabManager prefabs, and magnets depend on a random roll. The
 * MoveUp coroutine separately animates the section rising into place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldSection : MonoBehaviour
{
	public WorldSection.RegionType currentRegionType;

	public bool dontSetActiveFalse;

	public WorldSection.SectionType currentSectionType;

	/// <summary>
	/// Parent of every placed object. Positions computed here are local to it, and its rotation is
	/// copied onto coins and new collectables.
	/// </summary>
	public Transform objectsContainer;

	/// <summary>
	/// Prefab chosen by the switch in the current loop iteration. It is held in a field and reused
	/// from one item to the next.
	/// </summary>
	private GameObject objectPrefab;

	private Vector3 Rot;

	/// <summary>
	/// Height that MoveUp climbs to; only its y is read.
	/// </summary>
	private Vector3 TargetPos;

	/// <summary>
	/// Working position for MoveUp. It is written to transform.position every frame, so it must
	/// hold the section's current position before the coroutine starts.
	/// </summary>
	private Vector3 TMPos;

	/// <summary>
	/// Height that GetCollectableHeightByZ gives to every coin.
	/// </summary>
	private float COIN_HEIGHT = 0.500f;

	private float[] heightMap = new float[]
	{
		5f,
		4.9640002f,
		4.923f,
		4.872f,
		4.7670002f,
		4.6429996f,
		4.4869995f,
		4.309f,
		4.1070004f,
		3.8920002f,
		3.6600001f,
		3.433f,
		3.19f,
		2.9700003f,
		2.729f,
		2.5069997f,
		2.2850003f,
		2.07f,
		1.865f,
		1.621f,
		1.397f,
		1.1770003f,
		0.96000004f,
		0.753f,
		0.555f,
		0.38300002f,
		0.252f,
		0.135f,
		0.054f,
		0.015f,
		0f
	};

	/// <summary>
	/// Scratch local position, filled component by component for each placed object. Every branch
	/// sets x, y and z before use, so no value carries over between objects.
	/// </summary>
	private Vector3 objectPos = Vector3.zero;

	public int sectionNumber;

	/// <summary>
	/// Only y is ever set, from each obstacle's rotate value; x and z stay zero.
	/// </summary>
	private Vector3 rotationOffset = Vector3.zero;

	public bool buildLow = true;

	/// <summary>
	/// Spawn position for new obstacles. It is replaced by localPosition as soon as the object is
	/// parented.
	/// </summary>
	private Vector3 startObstaclePos = new Vector3(0, 3f, 0);

	/// <summary>
	/// Cash WaitForEndOfFrame for faster routine.
	/// </summary>
	private static WaitForEndOfFrame _weof = null;

	/// <summary>
	/// Cash WaitForEndOfFrame for faster routine.
	/// </summary>
	private static WaitForEndOfFrame weof
	{
		// Created on first access, then shared by every WorldSection through the static field.
		get
		{
			if (_weof == null)
			{
				_weof = new WaitForEndOfFrame();
			}
			return _weof;
		}
	}

	/// <summary>
	/// Temp transform for optimisation.
	/// </summary>
	private Transform TMP_TRANS;

	/// <summary>
	/// Animates the section in two phases. While y is below -20 it climbs at 10 units per second.
	/// After that it climbs to TargetPos.y at the same speed while a tilt about X unwinds.
	/// </summary>
	private IEnumerator MoveUp()
	{
		while (TMPos.y < -20f)
		{
			TMPos.y += 10f * Time.deltaTime;
			this.transform.position = TMPos;
			yield return weof;
		}
		// The 40 degree tilt is applied once, on leaving the first loop. Climbing from -20 to a
		// target of 0 at 10 units per second takes 2 seconds, and 20 degrees per second brings the
		// tilt from 40 back to exactly 0 in that time.
		Rot = this.transform.eulerAngles;
		Rot.x += 40f;
		this.transform.eulerAngles = Rot;
		while (TMPos.y < TargetPos.y)
		{
			TMPos.y += 10f * Time.deltaTime;
			this.transform.position = TMPos;
			Rot.x -= 20f * Time.deltaTime;
			this.transform.eulerAngles = Rot;
			yield return weof;
		}
		// Snaps to exact values, because the loop can overshoot the target by up to one frame's
		// step and the tilt need not land exactly on zero.
		Rot.x = 0f;
		this.transform.eulerAngles = Rot;
		TMPos.y = TargetPos.y;
		this.transform.position = TMPos;
	}

	/// <summary>
	/// Ignores z and returns COIN_HEIGHT, so every coin sits 0.5 above the container.
	/// </summary>
	private float GetCollectableHeightByZ(float z)
	{
		return COIN_HEIGHT;
	}

	/// <summary>
	/// Returns 2 regardless of z.
	/// </summary>
	private float GetObstacleHeightByZ(float z)
	{
		return 2f;
	}

	/// <summary>
	/// Both lists must be non-null, because Count is read on each. An empty list skips its
	/// placement step.
	/// </summary>
	public void PlaceObjects(List<CollectableAbstract> collectables, List<ObstacleAbstract> obstacles)
	{
			if (collectables.Count > 0)
			{
				PlaceCollectables(collectables);
			}
			if (obstacles.Count > 0)
			{
				PlaceObstacles(obstacles);
			}
	}

	public void PlaceCollectables(List<CollectableAbstract> collectables)
	{
		foreach (CollectableAbstract collectableAbstract in collectables)
		{
			// Coins take a pooled object instead of a new instance and are raised to coin height;
			// all other collectables sit at y 0.
			if (collectableAbstract.type == Collectable.CollectableTypes.COIN)
			{
				objectPos.x = GetObjectXPos(collectableAbstract.x / 10f);
				objectPos.z = -(collectableAbstract.z / 10f);
				objectPos.y = GetCollectableHeightByZ(collectableAbstract.z / 10f);
				
				collectableAbstract.ObjectOnScene = CoinPool._.GetCoin();
				
				TMP_TRANS = collectableAbstract.ObjectOnScene.transform;
				// Setting parent keeps the world transform, so localPosition and rotation are
				// assigned afterwards to place the coin relative to the container.
				TMP_TRANS.parent = objectsContainer;

				TMP_TRANS.localPosition = objectPos;
				TMP_TRANS.rotation = objectsContainer.transform.rotation;
			}
			else
			{
				switch (collectableAbstract.type)
				{
					case Collectable.CollectableTypes.MAGNET:
						// Each magnet entry is rolled separately. A failed roll uses continue,
						// which skips instantiation and leaves ObjectOnScene unset for that
						// record.
						if( !PlaceMagnetOrNot() )
						{
							continue;
						}
						objectPrefab = PrefabManager.instanse.magnet; 
						break;
					case Collectable.CollectableTypes.BALL_STACK:
						objectPrefab = PrefabManager.instanse.ballStack; break;
					case Collectable.CollectableTypes.WHISTLE:
						objectPrefab = PrefabManager.instanse.whistle; break;
					case Collectable.CollectableTypes.TUT:
						objectPrefab = PrefabManager.instanse.tutorialPoint; break;
					case Collectable.CollectableTypes.SPEEDBOOSTER: 
						objectPrefab = PrefabManager.instanse.speedBooster; break;
					case Collectable.CollectableTypes.X2COINS: 
						objectPrefab = PrefabManager.instanse.x2Coins; break;
					case Collectable.CollectableTypes.SHIELD: 
						objectPrefab = PrefabManager.instanse.shield; break;

				}
				objectPos.x = GetObjectXPos(collectableAbstract.x / 10f);
				objectPos.z = -(collectableAbstract.z / 10f);
				objectPos.y = 0f;
				
				// Spawned at the world origin with the container's rotation, then parented and
				// moved to its local position; parenting keeps that world rotation.
				collectableAbstract.ObjectOnScene = UnityEngine.Object.Instantiate(objectPrefab, Vector3.zero, objectsContainer.transform.rotation) as GameObject;
				
					collectableAbstract.ObjectOnScene.transform.parent = objectsContainer;
					
					collectableAbstract.ObjectOnScene.transform.localPosition = objectPos;
			}
		}
	}

	/// <summary>
	/// Snaps x into fixed positions, with both bounds of each range excluded. 11 to 13 gives 12, 13
	/// to 14 gives 13.5, 14 to 16 gives 15, 16 to 17 gives 16.5, and 17 to 19 gives 18. For
	/// example, raw 125 becomes 12.5 and snaps to 12. Values outside 11 to 19, and exact bounds
	/// such as 13 or 16, are returned unchanged.
	/// </summary>
	private float GetObjectXPos(float xPos)
	{
		if (xPos > 11f && xPos < 13f)
		{
			return 12f;
		}
		if (xPos > 13f && xPos < 14f)
		{
			return 13.5f;
		}
		if (xPos > 14f && xPos < 16f)
		{
			return 15f;
		}
		if (xPos > 16f && xPos < 17f)
		{
			return 16.5f;
		}
		if (xPos > 17f && xPos < 19f)
		{
			return 18f;
		}
		return xPos;
	}
	
	/// <summary>
	/// Always true in the tutorial run. Otherwise it is true when Random.value falls below
	/// PlayerController.instance.Perk_ChanceToMeetMagnetFactor, so a factor of 0.3 places roughly
	/// 30 percent of magnets and a factor of 0 places none.
	/// </summary>
	public bool PlaceMagnetOrNot()
	{
		if(GameManager.curentGameState == GameManager.GameState.TUTORIAL_RUN)
		{
			return true;	
		}
		
		if(Random.value < PlayerController.instance.Perk_ChanceToMeetMagnetFactor)
		{
			return true;	
		}
		return false;
	}

	/// <summary>
	/// Unlike collectables, every obstacle is instantiated; the switch only chooses the prefab.
	/// </summary>
	public void PlaceObstacles(List<ObstacleAbstract> obstacles)
	{
		foreach (ObstacleAbstract obstacleAbstract in obstacles)
		{
			switch (obstacleAbstract.type)
			{
				case Obstacle.ObstacleTypes.BUS: 
					objectPrefab = PrefabManager.instanse.Ars_Bus; break;
				case Obstacle.ObstacleTypes.CAR1: 
					objectPrefab = PrefabManager.instanse.Ars_Car1; break;
				case Obstacle.ObstacleTypes.CAR2: 
					objectPrefab = PrefabManager.instanse.Ars_Car2; break;
				case Obstacle.ObstacleTypes.CAR3: 
					objectPrefab = PrefabManager.instanse.Ars_Car3; break;
				case Obstacle.ObstacleTypes.CAR4: 
					objectPrefab = PrefabManager.instanse.Ars_Car4; break;
				case Obstacle.ObstacleTypes.CAR_POLICE: 
					objectPrefab = PrefabManager.instanse.Ars_Car_Police; break;
				case Obstacle.ObstacleTypes.TAXI: 
					objectPrefab = PrefabManager.instanse.Ars_Taxi; break;
				case Obstacle.ObstacleTypes.TRUCK1: 
					objectPrefab = PrefabManager.instanse.Ars_Truck1; break;
				case Obstacle.ObstacleTypes.TRUCK2: 
					objectPrefab = PrefabManager.instanse.Ars_Truck2; break;
				case Obstacle.ObstacleTypes.TRUCK3: 
					objectPrefab = PrefabManager.instanse.Ars_Truck3; break;
				case Obstacle.ObstacleTypes.TRUCK4: 
					objectPrefab = PrefabManager.instanse.Ars_Truck4; break;
				case Obstacle.ObstacleTypes.TRUCK5: 
					objectPrefab = PrefabManager.instanse.Ars_Truck5; break;
				case Obstacle.ObstacleTypes.VAN1: 
					objectPrefab = PrefabManager.instanse.Ars_Van1; break;
				case Obstacle.ObstacleTypes.VAN2: 
					objectPrefab = PrefabManager.instanse.Ars_Van2; break;
				case Obstacle.ObstacleTypes.VAN_POLICE: 
					objectPrefab = PrefabManager.instanse.Ars_Van_Police; break;
				case Obstacle.ObstacleTypes.GARDEN: 
					objectPrefab = PrefabManager.instanse.Ars_Garden; break;
				case Obstacle.ObstacleTypes.CAMERA_POST: 
					objectPrefab = PrefabManager.instanse.Ars_Camera_Post; break;
				case Obstacle.ObstacleTypes.FLAG_ROPE: 
					objectPrefab = PrefabManager.instanse.Ars_Flag_Rope; break;
				case Obstacle.ObstacleTypes.ROADBLOCK_JUMP: 
					objectPrefab = PrefabManager.instanse.Ars_RoadBlock_Jump; break;
				case Obstacle.ObstacleTypes.ROADBLOCK_3_LANE: 
					objectPrefab = PrefabManager.instanse.Ars_Roadblock_3_Lane; break;
				case Obstacle.ObstacleTypes.ROADBLOCK_SLIDE: 
					objectPrefab = PrefabManager.instanse.Ars_Roadblock_Slide; break;
				case Obstacle.ObstacleTypes.SPACESHIP: 
					objectPrefab = PrefabManager.instanse.Ars_Spaceship; break;
				case Obstacle.ObstacleTypes.BUSH: 
					objectPrefab = PrefabManager.instanse.Ars_Bush1; break;
				case Obstacle.ObstacleTypes.Bush2: 
					objectPrefab = PrefabManager.instanse.Ars_Bush2; break;
				case Obstacle.ObstacleTypes.Bush3: 
					objectPrefab = PrefabManager.instanse.Ars_Bush3; break;
				case Obstacle.ObstacleTypes.BUSH4: 
					objectPrefab = PrefabManager.instanse.Ars_Bush4; break;
				case Obstacle.ObstacleTypes.CLOTHES_CART: 
					objectPrefab = PrefabManager.instanse.Ars_Clothes_Cart; break;
				case Obstacle.ObstacleTypes.CLOTHES_STALL: 
					objectPrefab = PrefabManager.instanse.Ars_Clothes_Stall; break;
				case Obstacle.ObstacleTypes.CONCRETE_TRUCK1: 
					objectPrefab = PrefabManager.instanse.Ars_Concrete_Truck1; break;
				case Obstacle.ObstacleTypes.CONCRETE_TRUCK2: 
					objectPrefab = PrefabManager.instanse.Ars_Concrete_Truck2; break;
				case Obstacle.ObstacleTypes.FOOD_VAN: 
					objectPrefab = PrefabManager.instanse.Ars_FoodVan; break;
				case Obstacle.ObstacleTypes.GARBAGE_TRUCK: 
					objectPrefab = PrefabManager.instanse.Ars_GarbageTruck; break;
				case Obstacle.ObstacleTypes.GARDEN1: 
					objectPrefab = PrefabManager.instanse.Ars_Garden1; break;
				case Obstacle.ObstacleTypes.HOTDOGS_STALL: 
					objectPrefab = PrefabManager.instanse.Ars_HotDogStall; break;
				case Obstacle.ObstacleTypes.ICECREAME_STALL: 
					objectPrefab = PrefabManager.instanse.Ars_Icecream_Stall; break;
				case Obstacle.ObstacleTypes.TREE1: 
					objectPrefab = PrefabManager.instanse.Ars_Tree1; break;
				case Obstacle.ObstacleTypes.TREE2: 
					objectPrefab = PrefabManager.instanse.Ars_Tree2; break;
			}
			objectPos.x = GetObjectXPos(obstacleAbstract.x / 10f);
			objectPos.z = -(obstacleAbstract.z / 10f);
			objectPos.y = 0f;
			// Each obstacle's world rotation is the section's own Euler angles plus rotate degrees
			// about Y, so a section at Y 90 with rotate 180 gives Y 270.
			rotationOffset.y = obstacleAbstract.rotate;
			// Spawned at startObstaclePos and then reparented. Parenting keeps the world rotation,
			// and the line after it replaces the position with the local one.
			obstacleAbstract.ObjectOnScene = UnityEngine.Object.Instantiate(objectPrefab, startObstaclePos, Quaternion.Euler(transform.rotation.eulerAngles + rotationOffset)) as GameObject;
			obstacleAbstract.ObjectOnScene.transform.parent = objectsContainer;
			obstacleAbstract.ObjectOnScene.transform.localPosition = objectPos;
			// Only moving obstacles read the Obstacle component, so a non-moving prefab does not
			// need one. A moving prefab must have it, or GetComponent returns null.
			if (obstacleAbstract.move == Obstacle.MoveTypes.MOVE)
			{
				obstacleAbstract.ObjectOnScene.GetComponent<Obstacle>().move = obstacleAbstract.move;
			}
		}
	}


	public enum RegionType
	{
		HR,
		TB,
		OS,
		CT,
		MS,
		SJP
	}

	public enum SectionType
	{
		Straight,
		Alley,
		TurnL,
		TurnR,
		Cross,
		PreExit,
		Exit,
		PreEnd,
		End,
		TB_Enter,
		TB_Empty,
		TB_PreExit,
		TB_Exit1,
		TB_Exit2,
		TB_Exit3,
		Enter,
		SJP_Bridge,
		SJP_House
	}
}
