/*
 * Runs a scene transition. Awake reads the next scene from SceneGeneralLogic. Start then destroys
 * every GameObject except the one named GCManager, forces garbage collection, waits for unused
 * assets to unload, and loads that scene.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MonoGCManager : MonoBehaviour {

	private string _nextScene;
	
	public virtual void Awake (){
		_nextScene = SceneGeneralLogic.GetNextScene();
	}

	public virtual IEnumerator Start (){
		GameObject[] all = (GameObject[]) Resources.FindObjectsOfTypeAll(typeof(GameObject));
		
		// Logs the object count, then logs each object before it is destroyed.
		Debug.Log(all.Length);
		
		for(int i = 0 ; i < all.Length ; i ++)
			if((all[i] as GameObject).name != "GCManager"){
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(all[i],"::::"),(all[i] as GameObject).name));
				GameObject.Destroy(all[i] as GameObject);
		}
		System.GC.Collect();
		yield return Resources.UnloadUnusedAssets();
		Application.LoadLevel (_nextScene);
	}

	public virtual void Update (){
		
	}	
}
