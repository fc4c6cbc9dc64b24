using UnityEngine;
using System.Linq;

public class clEnemyFactory : MonoBehaviour
{
	public const int cENEMY_COIN = 		00;
	public const int cENEMY_A = 		01;
	public const int cENEMY_B = 		02;
	
	public clEnemyBase[] enemyPrefabs;
	public int[] enemyTypeCacheCount;

	public clEnemyBase[] enemyArray;
	private int ENEMY_COUNT;

	public int[] enemyTypeStartingIndexes;

	public int GUID_Generator;

	public static readonly Vector3 cDEFAULT_ENEMY_POSITION = new Vector3 (30, 0, -5000f);

	// Use this for initialization
	public void Init ()
	{
		//count all enemis passed in enemy types inspector list
		int totalEnemyCount = 0;
		for (int i = 0; i < enemyTypeCacheCount.Count (); i++)
		{
			totalEnemyCount += enemyTypeCacheCount[i];
		}
		
		//create and init enemy array
		enemyArray = new clEnemyBase[totalEnemyCount];
		enemyTypeStartingIndexes = new int[enemyTypeCacheCount.Count ()];
		
		int eArrayIndex = 0;

		//proccess all provided enemy types
		for (int enemyTypeIndex = 0; enemyTypeIndex < enemyPrefabs.Count (); enemyTypeIndex++)
		{
			//store the current index as the starting point for this type
			enemyTypeStartingIndexes[enemyTypeIndex] = eArrayIndex;

			//replicate selected enemy prefab
			for (int j = 0; j < enemyTypeCacheCount[enemyTypeIndex]; j++)
			{
				GameObject enemyClone = GameObject.Instantiate (enemyPrefabs[enemyTypeIndex].gameObject);

				//set clone gameobject's name and parent
				enemyClone.name = enemyPrefabs[enemyTypeIndex].name + j.ToString ();
				enemyClone.transform.parent = this.gameObject.transform;
				enemyClone.transform.localPosition = new Vector3 (30, 0, enemyClone.transform.localPosition.z);

				clEnemyBase tmpEnemy = enemyClone.GetComponent<clEnemyBase> ();

				if (tmpEnemy)
				{
					enemyArray[eArrayIndex] = tmpEnemy;
					enemyArray[eArrayIndex].id = eArrayIndex;
					enemyArray[eArrayIndex].currentState = clEnemyBase.STATE_LIMBO;
					enemyArray[eArrayIndex].factoryType = enemyTypeIndex;

					eArrayIndex++;
				}
				else
				{
					Debug.Log ("ERROR: Unable to create enemy Type with index: " + enemyTypeIndex);
					break;
				}
			}
		}

		ENEMY_COUNT = enemyArray.Length;
	}

	// Update is called once per frame
	public void Process ()
	{
		for (int i = 0; i < ENEMY_COUNT; i++)
		{
			if (enemyArray[i].currentState != clEnemyBase.STATE_LIMBO)
			{
				enemyArray[i].Process ();
			}
		}
	}

	/**
	 * received param is the enemy type not the index in the factory database. In this 
	 * method it gets the index...it could also get a random enemy of type E1 or E2 for example
	 * */
	public int GetEnemyOfTypeIndex (int typeIndex)
	{
		for (int i = enemyTypeStartingIndexes[typeIndex]; i < enemyTypeStartingIndexes[typeIndex] + enemyTypeCacheCount[typeIndex]; i++)
		{
			if (enemyArray[i].isAvailable)
			{
				return i;
			}
		}
		
		Debug.Log ("WARNING: Out of enemy cache for enemy index type " + typeIndex);
		
		return -1;
	}
	
	public int GetNewGUID ()
	{
		GUID_Generator++;
		return GUID_Generator;
	}
	
	public void Finish ()
	{
		for (int i = 0; i < enemyArray.Length; i++)
		{
			enemyArray[i].Finish ();
		}
	}
}
