/// <summary>
/// Mersenne Twister MT19937 (period 2^19937 - 1) with one shared state, as the level designs draw
/// from it through LDRandom: the same seed gives the same sequence on every device.
/// </summary>
public static class mt19937
{
	private const int N = 624;
	private const int M = 397;
	private const uint MATRIX_A = 0x9908b0dfU;   // constant vector a
	private const uint UPPER_MASK = 0x80000000U; // most significant w-r bits
	private const uint LOWER_MASK = 0x7fffffffU; // least significant r bits
	private const uint TEMPERING_MASK_B = 0x9d2c5680U;
	private const uint TEMPERING_MASK_C = 0xefc60000U;
	private const uint DEFAULT_SEED = 4357;

	private static uint[] mt = new uint[N];
	// mti == N + 1 means the state is not seeded yet.
	private static int mti = N + 1;
	private static uint[] mag01 = { 0x0U, MATRIX_A };

	/// <summary>
	/// Seeds the state from one number with the linear generator x -> 69069 * x (mod 2^32), taking
	/// the upper 16 bits of two steps for each word. Any seed, 0 included, is accepted.
	/// </summary>
	public static void sgenrand(uint seed)
	{
		for (int i = 0; i < N; i++)
		{
			mt[i] = seed & 0xffff0000U;
			seed = 69069 * seed + 1;
			mt[i] |= (seed & 0xffff0000U) >> 16;
			seed = 69069 * seed + 1;
		}
		mti = N;
	}

	/// <summary>
	/// The next 32-bit output of the generator.
	/// </summary>
	private static uint genrand_int32()
	{
		uint y;

		if (mti >= N)
		{
			// an unseeded state takes the default seed
			if (mti == N + 1)
				sgenrand(DEFAULT_SEED);

			int kk;
			for (kk = 0; kk < N - M; kk++)
			{
				y = (mt[kk] & UPPER_MASK) | (mt[kk + 1] & LOWER_MASK);
				mt[kk] = mt[kk + M] ^ (y >> 1) ^ mag01[y & 0x1U];
			}
			for (; kk < N - 1; kk++)
			{
				y = (mt[kk] & UPPER_MASK) | (mt[kk + 1] & LOWER_MASK);
				mt[kk] = mt[kk + (M - N)] ^ (y >> 1) ^ mag01[y & 0x1U];
			}
			y = (mt[N - 1] & UPPER_MASK) | (mt[0] & LOWER_MASK);
			mt[N - 1] = mt[M - 1] ^ (y >> 1) ^ mag01[y & 0x1U];

			mti = 0;
		}

		y = mt[mti++];
		// tempering
		y ^= y >> 11;
		y ^= (y << 7) & TEMPERING_MASK_B;
		y ^= (y << 15) & TEMPERING_MASK_C;
		y ^= y >> 18;

		return y;
	}

	/// <summary>
	/// A real number in the closed interval [0, 1]: the 32-bit output divided by 2^32 - 1.
	/// </summary>
	public static double genrand()
	{
		return genrand_int32() * (1.0 / 4294967295.0);
	}
}
