/*
 * Holds one step's obstacle layout and coin slots. On request it enables the obstacles either all
 * at once or at random, then lets the maestro decide whether a coin appears in a random slot.
 */
using UnityEngine;

public class clPatternData : MonoBehaviour
{
	[Header("Run time")]
	public	int 			stepID;

	public enum eObstaclePathGenerationMode
	{
		ACTIVATE_RANDOM = 0,
		ACTIVATE_ALL = 1
	}


	[Header("Editor time config")]
	public	eObstaclePathGenerationMode pathGeneration;
	public  clStepObstacle[]			obstacles;
  	public 	Transform[] 				coinSlots;
  	public 	bool 						allowCoins = true;
  	/// <summary>
  	/// Static, so the run of skipped obstacles carries across all steps.
  	/// </summary>
  	public static int zeroStreak = 0;

	public void GenerateObstaclePath(bool firstStep = false)
	{
		switch(pathGeneration)
		{
			case eObstaclePathGenerationMode.ACTIVATE_RANDOM:
				ActivateRandom(firstStep);
				break;

			case eObstaclePathGenerationMode.ACTIVATE_ALL:
				ActivateAll(firstStep);
				break;
		}

		// Runs after obstacle activation; the coin slot index is 0 to Length - 1.
		if (allowCoins && coinSlots.Length > 0)
    	{
		    clGameRefs.pEngine.pScript.maestro.EvaluateCoinPopAtStep(stepID, Random.Range(0, coinSlots.Length));
		}
	}

	private void ActivateRandom(bool firstStep )
	{
		for ( int i = 0; i < this.obstacles.Length; i++)
		{
		  // The first step skips its first two obstacles and leaves them as they are.
		  if (firstStep == true)
		  {
			   if (i < 2)
			   {
			     continue;
			   }
		  }
 		
		  int result = UnityEngine.Random.Range(0, 2);

		  	// A second zero in a row is forced to enable. Draws of 0, 0 give a skip and then an
		  	// enable, so at most one obstacle in a row is skipped.
		  	if (result == 0)
		  	{
		  		zeroStreak++;

		  		if (zeroStreak > 1)
		  		{
		  			result = 1;
		  			zeroStreak = 0;
		  		}
		  	}
		  	else
		  	{
		  		zeroStreak = 0;
		  	}
		

		  // A result of 0 leaves the obstacle untouched; nothing is disabled here.
		  if (result == 1)
		  {
		   obstacles[i].enabled = true;
		   obstacles[i].MarkForGrow();
		  }
		}
	}

  private void ActivateAll(bool firstStep )
  {
      for ( int i = 0; i < this.obstacles.Length; i++)
      {

        if (firstStep == true)
        {
          if (i < 2)
          {
              continue;
          }
        }

        // Resets the streak so a later random step starts fresh.
        zeroStreak = 0;
       obstacles[i].enabled = true;
       obstacles[i].MarkForGrow();
 
      }
  }
}
