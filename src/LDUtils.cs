using System.Collections.Generic;

/// <summary>
/// Helpers of the level design: random picks and fills drawn from LDRandom (seeded per level, and
/// with the match seed in PvP, so both machines plan the same level), and debug strings.
/// </summary>
[System.Serializable]
public class LDUtils
{
	public static string IntArrayToString(int[] values)
	{
		if(values == null)
		{
			return "null";
		}

		return "[" + string.Join(",", System.Array.ConvertAll(values, v => v.ToString())) + "]";
	}

	public static string NpcSeqToString(List<List<NpcCreateInfo>> seq)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		for(int i = 0; i < seq.Count; i++)
		{
			sb.Append(i).Append(":{");
			for(int j = 0; j < seq[i].Count; j++)
			{
				if(j > 0) sb.Append(",");
				sb.Append(seq[i][j].ToString());
			}
			sb.Append("} ");
		}

		return sb.ToString();
	}

	/// <summary>
	/// A random int from min to max-1 (min when max is not above it). LDRandom's draw may reach
	/// 1.0, which would give max, so the result is held below it.
	/// </summary>
	public static int RandomInt(int min, int max)
	{
		if(max <= min)
		{
			return min;
		}

		int r = LDRandom.Range(min, max);
		return (r >= max) ? max - 1 : r;
	}

	/// <summary>
	/// Shuffles in place (Fisher-Yates).
	/// </summary>
	public static void ShuffleIntArray(int[] values)
	{
		for(int i = values.Length - 1; i > 0; i--)
		{
			int j = RandomInt(0, i + 1);
			int tmp = values[i];
			values[i] = values[j];
			values[j] = tmp;
		}
	}

	/// <summary>
	/// Returns a new list with count different entries of the list in random order, or all of
	/// them when it has fewer. The list itself is left as it is.
	/// </summary>
	public static List<int> RandomlyPickUniqueItemsFromIntList(List<int> list, int count)
	{
		List<int> pool = new List<int>(list);
		List<int> retList = new List<int>();

		while(retList.Count < count && pool.Count > 0)
		{
			int k = RandomInt(0, pool.Count);
			retList.Add(pool[k]);
			pool.RemoveAt(k);
		}

		return retList;
	}

	/// <summary>
	/// Adds total, one by one, to the slots beginRange..endRange-1 of cards (clamped to the
	/// array), so that the amounts swell towards three accents: one in the first third, one in
	/// the second and the heaviest at the end of the range. Each slot weighs 1, an accent's
	/// neighbours 3 and the accents 6, 8 and 10, so the accents stand out as the big waves.
	/// </summary>
	public static void FillIntArrayRandomly3Accent(int[] cards, int beginRange, int endRange, int total)
	{
		int i;
		int begin = System.Math.Max(0, beginRange);
		int end = System.Math.Min(cards.Length, endRange);
		int len = end - begin;

		if(len <= 0 || total <= 0)
		{
			return;
		}

		int[] weights = new int[len];
		for(i = 0; i < len; i++)
		{
			weights[i] = 1;
		}

		int third = System.Math.Max(1, len / 3);
		int[] accents = new int[]{
			RandomInt(0, third) + third / 2,
			third + RandomInt(0, third) + third / 2,
			len - 1
		};
		int[] accentWeights = new int[]{6, 8, 10};

		for(i = 0; i < accents.Length; i++)
		{
			int a = System.Math.Min(len - 1, accents[i]);
			if(a - 1 >= 0) weights[a - 1] = System.Math.Max(weights[a - 1], 3);
			if(a + 1 < len) weights[a + 1] = System.Math.Max(weights[a + 1], 3);
			weights[a] = System.Math.Max(weights[a], accentWeights[i]);
		}

		int sum = 0;
		for(i = 0; i < len; i++)
		{
			sum += weights[i];
		}

		for(int n = 0; n < total; n++)
		{
			int r = RandomInt(0, sum);
			for(i = 0; i < len - 1 && r >= weights[i]; i++)
			{
				r -= weights[i];
			}
			cards[begin + i]++;
		}
	}
}
