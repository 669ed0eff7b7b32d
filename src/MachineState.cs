using Array = UnityScript.Lang.Array;

/// <summary>
/// Run state of a level script: the script (an array of command strings such as "sna1", "wt2",
/// "wnl0") and the index of the next command. BaseLevelDesignExt.MachineCore0 steps it.
/// </summary>
[System.Serializable]
public class MachineState
{
	private Array _script;
	private int _pc;

	public MachineState(Array script)
	{
		_script = script;
		_pc = 0;
	}

	public virtual bool IsFinished()
	{
		return _script == null || _pc >= _script.length;
	}

	/// <summary>
	/// Returns the next command and moves past it.
	/// </summary>
	public virtual string NextCommand()
	{
		string command = _script[_pc].ToString();
		_pc++;
		return command;
	}

	public virtual int GetProgramCounter()
	{
		return _pc;
	}
}
