/*
 * Computes an int hash of a string from its characters alone, with no per-process seed, so the
 * same text always yields the same value. The Ets and GraphQL converters use it to derive zone and
 * property ids.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace com.dranelio.oxygen.common
{
    public static class HashCodeHelper
    {
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        [SecuritySafeCritical]
        public static unsafe int GetHashCode(string s)
        {
            // Pins the string and reads its UTF-16 data as 32-bit ints, so each int covers two
            // chars.
            fixed (char* str = s)
            {
                int hash1 = 0x15051505;
                int hash2 = hash1;
                int* pairs = (int*) str;
                
                // i counts the chars left. Each pass consumes up to four chars, two into each
                // running hash, and the break skips the second hash when only one or two chars
                // remain.
                for (int i = s.Length; i > 0; i -= 4)
                {
                    hash1 = (((hash1 << 5) + hash1) + (hash1 >> 0x1b)) ^ *pairs;
                    if (i <= 2)
                    {
                        break;
                    }
                    hash2 = (((hash2 << 5) + hash2) + (hash2 >> 0x1b)) ^ pairs[1];
                    pairs += 2;
                }
                // The two running hashes are combined with a multiplier, wrapping on overflow, so
                // both halves affect the result.
                return (hash1 + (hash2 * 0x5d588b65));
            }
        }
    }
}
