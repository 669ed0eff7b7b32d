/*
 * Empty MonoBehaviour whose Main method does nothing.
 */
using UnityEngine;
[System.SerializableAttribute]
public class MonoAndroidPlugins : MonoBehaviour {
	public virtual void Main (){
		
	}
}
