/*
 * Loads the saved jewel record stored under the id plus -data and adds one to its inventory.
 */
using UnityEngine;
using Subscription.Serialization.JsonFx;
using SIS;
using Subscription.Serialization;

namespace Lantevia.Games
{
	public class JewelCheatManager : MonoBehaviour 
	{
		public void AddJewel(string id)
		{
			Debug.Log("added for "+id);
            
			MarbleSaveData data = JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData(id + "-data").Value);
			data.AddToInventory(1);
		}
	}
}
