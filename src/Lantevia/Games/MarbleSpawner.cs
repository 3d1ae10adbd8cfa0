/*
 * Keeps a queue of marble types and spawns them from a pool one at a time, refilling the queue
 * from the marble bag and shuffling it whenever it runs empty. Other code edits the queue by
 * inserting, replacing or reshuffling entries before they spawn, and can swap a live marble for a
 * new type at the same position and rotation. Each spawned instance gets its type set on its
 * holder and an INIT event sent to its PlayMaker state machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using Data;

namespace Lantevia.Games {
	public class MarbleSpawner : MonoBehaviour {
		#region fields
		[SerializeField] private MarbleBag _marbleBag;
		[SerializeField] private Transform _spawnLocation;
		[SerializeField] private SpawnPool _spawnPool;
		[SerializeField] private Bounds _spawnBound;

		[SerializeField] IntReference marblesStartCount;

		// internal data
		private List<Marbletype> _marbleQueue;
		#endregion

		#region getters
		public List<Marbletype> MarbleQueue { get { return _marbleQueue; } }
		#endregion

		#region unity callbacks
		private void Awake() {
			_marbleQueue = new List<Marbletype>();
		}
		#endregion

		#region public methods
		public void SpawnStartMarbles()
		{
			for(int i = 0; i < marblesStartCount; i++)
			{
				SpawnFromQueue();
			}
		}

		public void InsertMarble(int index, Marbletype marbleType) {
			// A null type is only logged; it is still inserted into the queue.
			if(marbleType == null) {
				Debug.LogError("Null marble!");
			}
			if(_marbleQueue.Count <= 0) {
				_marbleQueue.Add(marbleType);
			} else {
				_marbleQueue.Insert(index, marbleType);
			}
		}

		public void InsertMarbleRandomly(Marbletype marbletype) {
			// The upper bound of the int Range is exclusive, so Count + 1 also lets the marble
			// land after the last entry.
			InsertMarble(Random.Range(0, _marbleQueue.Count + 1), marbletype);
		}

		public void SpawnFromQueue() {
			StartCoroutine(SpawnCoroutine());
		}
		#endregion

		#region private methods
		private IEnumerator SpawnCoroutine() {
			if(_marbleQueue.Count < 1) {
				RefillQueue();
				ShuffleQueue();
			}

			// The marble is taken off the queue before the first yield, so several coroutines
			// started in the same frame each take a different entry.
			var currentMarbleType = _marbleQueue[0];
			_marbleQueue.RemoveAt(0);

			yield return null;
			var spawn = _spawnPool.Spawn(currentMarbleType.BasePrefab, RandomPositionInBounds(), Quaternion.Euler(0,0,Random.Range(0,360)));
			yield return null;
			spawn.GetComponent<MarbletypeHolder>().Marbletype = currentMarbleType;

			spawn.GetComponentInChildren<PlayMakerFSM>().SendEvent("INIT");
		}

		public void ReplaceWithNewType(MarbletypeHolder marbleToReplace, Marbletype newType) {
			var newSpawn = _spawnPool.Spawn(newType.BasePrefab, marbleToReplace.transform.position, marbleToReplace.transform.rotation);
			newSpawn.GetComponent<MarbletypeHolder>().Marbletype = newType;
			newSpawn.GetComponentInChildren<PlayMakerFSM>().SendEvent("INIT");

			_spawnPool.Despawn(marbleToReplace.transform);
		}

		public void ReplaceMarble(int index, Marbletype marbleType){
			_marbleQueue[index] = marbleType;
		}

		public void ShuffleQueue() {
			_marbleQueue.Shuffle();
		}

		public void RefillQueue() {
			_marbleQueue.AddRange(_marbleBag.MarbleList);
		}

		private Vector3 RandomPositionInBounds() {
			return new Vector3(Random.Range(-0.5f,0.5f)*_spawnBound.extents.x, Random.Range(-.5f,.5f)*_spawnBound.extents.y, 0) + _spawnBound.center + transform.position;
		}
		#endregion

	}
}
