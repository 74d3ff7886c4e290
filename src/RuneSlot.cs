/// <summary>
/// One rune slot of a building or hero. A slot starts locked; a rune assembled into it takes effect
/// on the owner until it is taken out again.
/// </summary>
public class RuneSlot
{
	private readonly object _owner;
	private bool _isLock = true;
	private int _runeId;
	private RuneInfo _runeInfo;

	public RuneSlot(object owner)
	{
		_owner = owner;
	}

	public int RuneId
	{
		get { return _runeId; }
	}

	public RuneInfo runeInfo
	{
		get { return _runeInfo; }
	}

	public bool Islock()
	{
		return _isLock;
	}

	public void SetLock(bool isLock)
	{
		_isLock = isLock;
	}

	public bool HasRuneInSlot()
	{
		return _runeId > 0;
	}

	/// <summary>
	/// The rune that was in the slot is taken out first, so its effect does not stay.
	/// </summary>
	public void Assemble(int runeId)
	{
		DeAssemble();
		_runeId = runeId;
		_runeInfo = RuneManager.GetRuneInfo(runeId);
		if (_runeInfo != null)
		{
			_runeInfo.ExecuteEffect(_owner);
		}
	}

	public void DeAssemble()
	{
		if (_runeInfo != null)
		{
			_runeInfo.DeEffect(_owner);
		}
		_runeInfo = null;
		_runeId = 0;
	}
}
