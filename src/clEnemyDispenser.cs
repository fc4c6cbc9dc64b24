using UnityEngine;

public class clEnemyDispenser : MonoBehaviour {

	public const int STATE_IDLE = 		0;
	public const int STATE_ACTIVE = 	1;
	public const int STATE_GAME_OVER = 	3;
	public const int STATE_WAVE_HALT = 	4;

	public const int MODE_PATTERN =		1;
	public const int MODE_RANDOM =		2;
		
	public int enemyCount;
	public int currentState;
	public int subState;
	
	public int mode;
	public bool waveIsCleared;

	private clEnemyFactory enemyFactory;
	private clMaestro maestro;
	// Use this for initialization
	public void Init () 
	{
		currentState = STATE_IDLE;
		enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
		maestro = clGameRefs.pEngine.pScript.maestro;
		enemyCount = 0;
	}
	
	public void Finish ()
	{	
		currentState = STATE_GAME_OVER;
	}

	public void Process () 
	{
		switch (currentState)
		{
			case STATE_IDLE:
			break;
			case STATE_ACTIVE:
				switch (mode)
				{
					case MODE_PATTERN:
						//read intructions from the maestro						
					break;
					case MODE_RANDOM:
						//generate enemies at random (with maximum density)

					break;
				}
				
			break;
			case STATE_GAME_OVER:
			break;
			case STATE_WAVE_HALT:
				if (enemyCount == 0)
				{
					waveIsCleared = true;
				}
			break;
		}
	}
	/*
	 * returns index of the newly spawned enemy or -1 for a failure
	 * */
	public int SpawnEnemy (int requestedType)
	{
		//recover enemy from the Enemy Factory
		int index = enemyFactory.GetEnemyOfTypeIndex (requestedType);
		
		if (index != -1)
		{
			enemyFactory.enemyArray[index].Init ();
			if (requestedType != clEnemyFactory.cENEMY_COIN)
			{
				enemyCount++;
			}
			return index;
		}
		
		return -1;
	}

	public void NotifyEnemyHasBeenKilled (int enemyIndex)
	{
		//if it's not a coin count it as killed else ignore
		if (enemyFactory.enemyArray[enemyIndex].factoryType != clEnemyFactory.cENEMY_COIN)
		{
			enemyCount--;
		}
	}

	public void Halt ()
	{
		currentState = STATE_WAVE_HALT;
	}

	public void SendEnemiesUnder ()
	{
		for (int i = 0; i < enemyFactory.enemyArray.Length; i++)
		{
			if (!enemyFactory.enemyArray[i].IsAvailable ())
			{
				enemyFactory.enemyArray[i].GoUnder ();
			}
		}
	}
}
