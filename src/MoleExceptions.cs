/*
 * Holds shared static message strings for exceptions: one each for an unoverridden abstract
 * function, a missing runtime GameObject, an invalid state, and a duplicate reference.
 */
using System;

[System.Serializable]
public class MoleExceptions
{
	[System.NonSerialized]
	public static string ABSTRACT_FUNCTION_EXCEPTION = "This Function is Abstract, Must Be OVERRIDE!";
	
	[System.NonSerialized]
	public static string GAMEOBJ_NOT_ATTACHED_EXCEPTION = "The GameObject requried to attached runtime not been attached!";
	
	[System.NonSerialized]
	public static string INVALID_STATE_EXCEPTION = "Unkonwn Type Or Invalid Type!";
	
	[System.NonSerialized]
	public static string MORE_THAN_ONE_REFERENCE_EXCEPTION = "More Than ONE reference is not Valid!";
}
