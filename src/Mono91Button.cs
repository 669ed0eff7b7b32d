/*
 * Unity component that builds a The91Button for its own transform in Start and drives it by
 * calling Core every frame in Update.
 */
using UnityEngine;
using System;
[ System.Serializable]
public class Mono91Button : MonoBehaviour {


    
    private The91Button             _91Button           ;
    
    
    public Mono91Button()
    {
    }
    
	public virtual void Start ()
	{
	    _91Button = new The91Button(transform);
	}
	
	public virtual void Update()
	{
	    _91Button.Core();
	}
    
    public virtual The91Button GetThe91Button()
    {
        return _91Button;    
    }
}
