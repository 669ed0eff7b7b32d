/*
 * Holds a fixed-size deck of ints handed out in order; once every card is drawn, the deck is
 * reshuffled if enabled and drawing starts over.
 */
using UnityEngine;

[System.Serializable]
public class IntCardStack
{
	private int[] _cList;
	private int _p;
	private bool _enableShuffle;

	public IntCardStack(int size)
	{
		_cList = new int[size];
		_p = 0;
		_enableShuffle = true;
	}

	public IntCardStack(int[] cards)
	{
		_cList = cards.Clone() as int[];
		_p = 0;
		_enableShuffle = true;
	}

	public virtual void SetShuffleEnabled(bool enable)
	{
		_enableShuffle = enable;
	}

	public virtual void AddCard(int card)
	{
		// AddCard and GetACard share _p: filling the deck leaves _p at its end, so the first draw
		// shuffles and starts over. Cards beyond the size are dropped.
		if(_p < _cList.Length)
		{
			_cList[_p] = card;
			_p++;
		}
	}
	
	public virtual void Reset()
	{
		_p = 0;
	}

	public virtual void Shuffle()
	{
		for(int i = _cList.Length - 1; i > 0; --i)
		{
			// The int Range excludes its upper bound, so i + 1 lets slot i also swap with itself.
			int j = Random.Range(0, i + 1);
			int tmp = _cList[i];
			_cList[i] = _cList[j];
			_cList[j] = tmp;
		}
	}

	public virtual void ShuffleInRange(int index, int count)
	{
		int last = index + count;
		last = Mathf.Min(last, _cList.Length);

		for(int i = last - 1; i > index; --i)
		{
			// Each slot swaps with one strictly below it within [index, last), since the int Range
			// excludes i.
			int j = Random.Range(index, i);
			int tmp = _cList[i];
			_cList[i] = _cList[j];
			_cList[j] = tmp;
		}
	}

	public virtual int GetACard()
	{
		if(_p >= _cList.Length)
		{
			if(_enableShuffle) Shuffle();
			Reset();
		}
		
		return _cList[_p++];
	}

	public virtual string GetContentString()
	{
		return LDUtils.IntArrayToString(_cList);
	}

	public static IntCardStack CreateZeroOneCardStack(int countAll, int countOne)
	{
		int i;
		int[] values = new int[countAll];

		for(i = 0; i < countAll; i++)
		{
			if(i < countOne)
			{
				// The ones come first, e.g. (5, 2) gives 1, 1, 0, 0, 0, and draws follow that
				// order until the first reshuffle.
				values[i] = 1;
			}
			else
			{
				values[i] = 0;
			}
		}

		return new IntCardStack(values);
	}
}
