/*
 * Destroys game objects and unloads the sprite textures under them in stages spread over several
 * frames. RegisterForDestruction queues an entry and, when unloading is wanted, collects the
 * sprite textures of all descendants into textureShredList. Process, called once per frame, moves
 * each entry at most one state per call: wait out the delay, destroy the instance, unload
 * textures, then drop the entry. textureShredList is shared by all entries, so the first entry to
 * reach the unload state unloads every texture collected so far. DoRescueTextures and
 * SingleRescueTextureByName take textures still needed elsewhere off that list and must run before
 * that stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class clObjectShredder
{ 
	public const int TARGET_STATE_WAIT = 0;	// Let the timer advance
	public const int TARGET_STATE_DESTROY_INSTANCE = 1; // Let the timer advance and destory instance
	public const int TARGET_STATE_UNLOAD_RESOURCE = 2;  // Now shred any unloaed textures. Unloading only actuallt frees memory if there are no other references. This should only be done when Unity is not doing anything
	public const int TARGET_STATE_REMOVE_ENTRY = 3; // Is shredder list is empty of all state entries, remove?


	public struct stTargetObject
	{
		public string objectName;	//prefab name. Only used to find object on the resource manager 
		public GameObject theInstance;	//instance of the gameobject
		public float  shredDelay;		//delay after which to destroy the instance
		public float elapsedTime;		//current elapsed time
		public int 	 currentState;//what state is this guy in, good to know for precise deletion on next tick
		public bool   doUnload;		// should we unload the assets? We may want to keep them in memory and just destroy the instances
		//The object should contain instructions to destroy a gameobject after a certain time, also deleting certain assets it refers to
		//It basically moves in stages, accomodating one type of deletion per frame, thereby preventing a stutter
		//Generally you call this on some sort of exit, just before deletion. The position of this call in the Update() loop
		//is irrelevant because of the way the tick works, though obviously you need to call into the shredder AFTER it has been created!
	}
	
	public List<stTargetObject>				shredList;	//list of targets to shred
	public List<Texture2D>      			textureShredList;  //textures to unload after we call mesh destroy
	/// <summary>
	/// Scratch list filled by RescueTextures and cleared both before and after each
	/// DoRescueTextures call.
	/// </summary>
	public List<Texture2D> 					textureRescueList;  //during enumeration textures are added so we can prevent their unloading again

	public clObjectShredder()
	{
		shredList = new List<stTargetObject>();
		textureShredList = new List<Texture2D>(30);
		textureRescueList = new List<Texture2D>(30);
	}


	public void RegisterForDestruction( string prefabName, GameObject instance, float theDelay, bool doUnload )
	{
		stTargetObject newObject = new stTargetObject(); //empty struct with defaults
		newObject.currentState = TARGET_STATE_WAIT;
		newObject.doUnload = doUnload;
		newObject.objectName = prefabName;
		newObject.theInstance = instance;
		newObject.shredDelay = theDelay;
		newObject.elapsedTime = 0.0f;

		shredList.Add(newObject);

		// Textures are collected at registration, while the hierarchy is still intact; after the
		// destroy stage there would be nothing left to walk.
		if( doUnload )
		{
			//enumerate all textures into our list 
			DumpAllTextures( instance.transform );
		}
	}


	public void Process() //this is basically a delta-T timer so framerate is irrelevant
	{
		//this entire class is just plumbing for getting rid of some allocated objects in the correct order, and that's about it
		int i;
		bool doCleanUp = false;

		if( shredList.Count == 0 ) //nothing to do
			return;
		
		// Because entries are structs, changes go to this copy and only reach the list through the
		// write-back at the end of each pass.
		stTargetObject currentTarget; //value type so a copy is made of this struct
		// Iterates backwards; no entry is removed inside this loop, only in the second pass below.
		for( i = shredList.Count-1; i >= 0; i-- )
		{
				currentTarget = shredList[i];

				switch( currentTarget.currentState )
				{
				case TARGET_STATE_WAIT:
	
					currentTarget.elapsedTime += Time.deltaTime;
					// Example: with shredDelay 0.5 at a steady 60 frames per second this becomes
					// true after about 30 calls; a delay of 0 moves on during the very first call.
					if( currentTarget.elapsedTime >= currentTarget.shredDelay )
					{
						currentTarget.elapsedTime = 0;
						currentTarget.currentState = TARGET_STATE_DESTROY_INSTANCE;//got to if immediately, because it just makes sense
					}
					break;

				case TARGET_STATE_DESTROY_INSTANCE:
						//THIS ALSO DESTROY ALL CHILDREN! (eg textures) However, we still need to unload the textures from memory. This can be done later
						//but it turns out that calling UnloadAsset on a texture in Unity 5.0 free resources needed for OpenGL ES emulation
						//so we must only do it when we can guarantee that the Renderer has finished using it.
						if( currentTarget.theInstance != null )
						{
							UnityEngine.Object.DestroyObject (currentTarget.theInstance);
						}
						if( currentTarget.doUnload ) 
						{
							currentTarget.currentState = TARGET_STATE_UNLOAD_RESOURCE;
						}
						else	
						{
							currentTarget.currentState = TARGET_STATE_REMOVE_ENTRY;	
						}
				break;
			
				case TARGET_STATE_UNLOAD_RESOURCE:

						// All listed textures are unloaded at once, including ones gathered for
						// other entries that are still waiting, and the list is then emptied so a
						// later entry finds nothing to unload.
						if( textureShredList.Count > 0 )
						{
							//unload everything we listed in our dump
							for( int k = textureShredList.Count-1; k >= 0; k--)
							{
								Resources.UnloadAsset( textureShredList[k] );	
							}
							
							textureShredList.Clear();
						}
						currentTarget.currentState = TARGET_STATE_REMOVE_ENTRY;
				break;
			
		case TARGET_STATE_REMOVE_ENTRY:

			// With doUnload, an entry whose delay runs out in one call is destroyed on the next
			// call, unloads on the call after that, and is removed on the third.
			doCleanUp = true; //at least one has finished

		break;
			
		}

		//write back:
		shredList[i] = currentTarget;
	}

	//now a pretty way to clean up..
	if( doCleanUp )
	{
		for( i = shredList.Count-1; i >= 0; i-- )
		{
			// Removes only entries marked for removal; entries still waiting or part-way through
			// keep their place.
			if( shredList[i].currentState == TARGET_STATE_REMOVE_ENTRY )
			{
				shredList.RemoveAt(i);
			}	
		}
	}



}

/// <summary>
/// Recurses through the children of t but never looks at t itself, so a sprite on the root object
/// is not collected; a texture shared by several sprites is added once per sprite.
/// </summary>
private void DumpAllTextures( Transform t )
{
	foreach( Transform child in t )
	{
		// Only objects with a Renderer that is a SpriteRenderer whose sprite has a texture
		// contribute; Unity's object-to-bool test also rejects destroyed objects.
		if( child.gameObject.GetComponent<Renderer>() )
		{
			SpriteRenderer r = child.gameObject.GetComponent<SpriteRenderer>();
			if( r )
			{
				Sprite s = r.sprite;
				if( s )
				{
					if( s.texture )
					{
						textureShredList.Add( s.texture );
					}
				}
			}
		}
		DumpAllTextures(child);
	}
}

	/// <summary>
	/// Walks the hierarchy under t (again excluding t itself) and removes from textureShredList
	/// every texture that also appears there; e.g. a shred list of A, B, C where t uses B becomes
	/// A, C.
	/// </summary>
	public void DoRescueTextures( Transform t )
	{
		textureRescueList.Clear();

		RescueTextures(t);

		//connect rescued textures to shred list
		for( int i = textureShredList.Count-1; i >= 0; i-- )
		{
			for( int j = textureRescueList.Count-1; j >= 0; j-- )
			{
				// The break ends the inner search once entry i is gone; any duplicate of the same
				// texture elsewhere in the shred list is checked on its own turn.
				if( textureShredList[i] == textureRescueList[j] )
				{
					textureShredList.RemoveAt(i);
					break;
				}
			}
		}
		
		textureRescueList.Clear();
	}

	private void RescueTextures( Transform t )
	{
		foreach( Transform child in t )
		{
			if( child.gameObject.GetComponent<Renderer>() )
			{
				SpriteRenderer r = child.gameObject.GetComponent<SpriteRenderer>();
				if( r )
				{
					Sprite s = r.sprite;
					if( s )
					{
						if( s.texture )
						{
							textureRescueList.Add( s.texture );
						}
					}
				}
			}
		RescueTextures(child);
		}
	}

	/// <summary>
	/// Only the last-listed texture with exactly that name is removed; if the same name was
	/// collected twice, one copy stays queued for unloading.
	/// </summary>
	public void SingleRescueTextureByName( string textName )
	{
		//This allows rescue of a single texture which we know we want to share with something else, eg heal beauty expired particle, and the healed particle
		for( int i = textureShredList.Count-1; i >= 0; i-- )
		{
			if( string.CompareOrdinal(textureShredList[i].name, textName) == 0 )
			{
				textureShredList.RemoveAt(i);
				break;
			}
		}
	}
}
