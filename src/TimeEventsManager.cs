/*
 * Once a day, grants coins and scratch cards based on the manager and gambler perks of the
 * purchased players. Start caches the perk effect tables, stores a due time if none is saved, and
 * starts a coroutine that checks once a minute. When the due time has passed and no run is in
 * progress, the bonus is rescheduled for the next day. The totals are then rebuilt from each
 * purchased player's perk fields and shown in a message. Its Claim button adds them to the saved
 * totals.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;

public class TimeEventsManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static TimeEventsManager Instance;

	//check data for bonusess
	WaitForSeconds _check_interval;
	/// <summary>
	/// Effect arrays of the "mngr" and "gamblr" perks; elements 0 to 2 hold the values for perk
	/// levels 1 to 3.
	/// </summary>
	JSONNode managerBonusesData;
	JSONNode gamblerBonusesData;

	/// <summary>
	/// Totals are recomputed from scratch by ResetPerksBonusesValues and read again by the Claim
	/// button when it is pressed.
	/// </summary>
	public int BonusForManagers;
	public double BonusForGamblers;

	/// <summary>
	/// Scratch buffers for the purchased player ids and the current player's separated fields.
	/// </summary>
	private string[] _purchasedPlayers;
	private string[] _playerData;

	// Use this for initialization
	void Start () {
		Instance = this;
		// A single WaitForSeconds is reused for every pass of the check coroutine.
		_check_interval =  new WaitForSeconds(60);
		InitPerksData();
		// The perk tables and a stored due time are set up before the coroutine starts, since its
		// first pass may call GivePerksBonuses at once.
		SetPerksBonusTime();
		StartCoroutine(CheckBonusTask());
	}
	
	private void InitPerksData() {
	
		// If no perk has one of these ids, the matching field stays null; if several do, the last
		// one wins.
		for(int i = 0; i < DAO.Perks.Count; i++) {
	
			if(DAO.Perks[i]["id"].Value == "mngr") {
				managerBonusesData = DAO.Perks[i]["effect"];
			}else if(DAO.Perks[i]["id"].Value == "gamblr") {
				gamblerBonusesData = DAO.Perks[i]["effect"];
			}
		}
	
	}
	
	#region LOGIC
	
	private void ResetPerksBonusesValues() {
	
		BonusForManagers = 0;
		BonusForGamblers = 0;
	
		//check all purchased players
		_purchasedPlayers = DAO.PurchasedPlayers.Split(DAO.char_separator,StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string item in _purchasedPlayers) {
			
			// Fields 7, 9 and 11 hold up to three perk types and fields 8, 10 and 12 their levels;
			// a level other than 1 to 3 adds nothing.
			_playerData = DAO.GetPlayerData(int.Parse(item)).Split(DAO.char_separator, StringSplitOptions.RemoveEmptyEntries);
			
			//check first perk
			if(_playerData[7] == "MANAGER") {
			
				switch (_playerData[8]) {
				
				case "1":
					// The manager bonus is the level's effect value times the number of purchased
					// players: with effects [10, 20, 30], level 2 and three players, this adds 60
					// coins.
					BonusForManagers += int.Parse(managerBonusesData[0]) * _purchasedPlayers.Length;
					break;
					
				case "2":
					BonusForManagers += int.Parse(managerBonusesData[1]) * _purchasedPlayers.Length;
					break;
					
				case "3":
					BonusForManagers += int.Parse(managerBonusesData[2]) * _purchasedPlayers.Length;
					break;
					
				default:
					break;
				}
				
			}
			else if(_playerData[7] == "GAMBLER") {
			
				switch (_playerData[8]) {
				
				case "1":
					// The gambler bonus adds the level's effect value once, with no player count
					// factor.
					BonusForGamblers += double.Parse(gamblerBonusesData[0]);
					break;
					
				case "2":
					BonusForGamblers += double.Parse(gamblerBonusesData[1]);
					break;
					
				case "3":
					BonusForGamblers += double.Parse(gamblerBonusesData[2]);
					break;
					
				default:
					break;
				}
			
			}
			
			//check second perk
			if(_playerData[9] == "MANAGER") {
			
				switch (_playerData[10]) {
				
				case "1":
					BonusForManagers += int.Parse(managerBonusesData[0]) * _purchasedPlayers.Length;
					break;
					
				case "2":
					BonusForManagers += int.Parse(managerBonusesData[1]) * _purchasedPlayers.Length;
					break;
					
				case "3":
					BonusForManagers += int.Parse(managerBonusesData[2]) * _purchasedPlayers.Length;
					break;
					
				default:
					break;
				}
					
			}
			else if(_playerData[9] == "GAMBLER") {
			
				switch (_playerData[10]) {
				
				case "1":
					BonusForGamblers += double.Parse(gamblerBonusesData[0]);
					break;
					
				case "2":
					BonusForGamblers += double.Parse(gamblerBonusesData[1]);
					break;
					
				case "3":
					BonusForGamblers += double.Parse(gamblerBonusesData[2]);
					break;
					
				default:
					break;
				}
			
			}
			
			//check third perk
			if(_playerData[11] == "MANAGER") {
			
				switch (_playerData[12]) {
				
				case "1":
					BonusForManagers += int.Parse(managerBonusesData[0]) * _purchasedPlayers.Length;
					break;
					
				case "2":
					BonusForManagers += int.Parse(managerBonusesData[1]) * _purchasedPlayers.Length;
					break;
					
				case "3":
					BonusForManagers += int.Parse(managerBonusesData[2]) * _purchasedPlayers.Length;
					break;
					
				default:
					break;
				}
				
			}
			else if(_playerData[11] == "GAMBLER") {
			
				switch (_playerData[12]) {
				
				case "1":
					BonusForGamblers += double.Parse(gamblerBonusesData[0]);
					break;
					
				case "2":
					BonusForGamblers += double.Parse(gamblerBonusesData[1]);
					break;
					
				case "3":
					BonusForGamblers += double.Parse(gamblerBonusesData[2]);
					break;
					
				default:
					break;
				}
			
			}
			
		}
	
	}
	
	public void SetPerksBonusTime(bool forceSet = false) {
	
		// The string "0" marks that no due time is stored; forceSet overwrites an existing one.
		if(DAO.PerksBonusTime == "0" || forceSet) {
			DateTime tomorrow = System.DateTime.Now.AddDays(1);
			// The due time is 01:00 local time on the day after now, stored as its ToString text.
			DAO.PerksBonusTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day,1,0,0).ToString();
		}
	
	}
	
	private bool IsTimeForBonus() {
		
		if(DAO.PerksBonusTime == "0") {
			return false;
		}
		
		// A bonus is due once local now reaches the stored time parsed back from its text, and
		// stays due until it is rescheduled.
		return System.DateTime.Now >= System.DateTime.Parse(DAO.PerksBonusTime) ? true : false;
	}
	
	#endregion
	
	#region COROUTINES
	
	/// <summary>
	/// Task for chek bonus state actual state
	/// </summary>
	/// <returns>The bonus task.</returns>
	private IEnumerator CheckBonusTask() {
		
		if(IsTimeForBonus()) {
		
			GivePerksBonuses();
		
		}
		
		// Each pass waits one minute, then starts a fresh coroutine for the next pass, so the
		// check repeats every minute.
		yield return _check_interval;
		
		//make new iteration of task
		StartCoroutine(CheckBonusTask());
		
	}
	
	#endregion
	
	private void GivePerksBonuses() {
		
		// While a run or tutorial is in progress, the due time is left untouched, so the next one
		// minute check tries again.
		if(GameManager.curentGameState == GameManager.GameState.TEST_RUN ||
			GameManager.curentGameState == GameManager.GameState.TUTORIAL_RUN ||
			GameManager.curentGameState == GameManager.GameState.CUP_RUN ||
			GameManager.curentGameState == GameManager.GameState.INFINITY_RUN) {
			//if the game is running we can't do it.
			return;
		}
		
		// Rescheduling happens before the message is shown, so the bonus is offered at most once
		// per due time, whether or not it is claimed.
		SetPerksBonusTime(true);
		ResetPerksBonusesValues();
		
		if(BonusForManagers > 0 || BonusForGamblers > 0) {
			
			GenericUIMessage confirmation_msg = new GenericUIMessage();
			confirmation_msg.Title = "You Have a bonus!";
			confirmation_msg.Message = string.Empty;
			
			if(BonusForManagers > 0) {
				confirmation_msg.Message += "You have earned a " + BonusForManagers + " bonus coins\n becouse you have a manager/s in your team!\n";
			}
			
			if(BonusForGamblers > 0) {
				confirmation_msg.Message += "You have earned a " + BonusForGamblers + " bonus scratch cards\n becouse you have a gamblers/s in your team!\n";
			}
			
			confirmation_msg.PositiveButtonText = "Claim";
			// Claim hides the message, credits both totals and persists everything with SaveAll.
			confirmation_msg.PositiveBTNAction = () => {
				CrossSceneUIHandler.Instance.hideGenericMessage();
				
				if(BonusForManagers > 0) {
					DAO.TotalCoinsCollected += BonusForManagers;
					CrossSceneUIHandler.Instance.UpdateCoinsAmount();
					GameAnalyticsWrapper.ResourceEvent(true,"Coins",BonusForManagers,"FinishedRun","SkillBonus");
				}
				
				if(BonusForGamblers > 0) {
					// The scratch card total is stored as a float, so the double sum is narrowed
					// here.
					DAO.TotalGiftCardsCollected += (float)BonusForGamblers;
				}
				
				DAO.Instance.LOCAL.SaveAll(true);
				
			};
			
			CrossSceneUIHandler.Instance.showGennericMessage(confirmation_msg);
			
			
		}
		
	}
	
}
