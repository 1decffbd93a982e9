/*
 * Holds the four 32-bit starting state words used by MD5 hashing.
 */
using System;

namespace MD5
{
	public enum MD5InitializerConstant: UInt32
	{
		A = 0x67452301,
		B = 0xefcdab89,
		C = 0x98badcfe,
		D = 0x10325476,
	}
}
