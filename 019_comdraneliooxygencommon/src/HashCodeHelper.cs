using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace com.dranelio.oxygen.common
{
    /// <summary>
    /// String hash with fixed code, so ids derived from it do not depend on the runtime's
    /// string.GetHashCode.
    /// </summary>
    public static class HashCodeHelper
    {
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        [SecuritySafeCritical]
        public static unsafe int GetHashCode(string s)
        {
            // Reads the characters two at a time as 32-bit ints; a null string throws.
            fixed (char* str = s)
            {
                int num = 0x15051505;
                int num2 = num;
                int* numPtr = (int*) str;
                
                for (int i = s.Length; i > 0; i -= 4)
                {
                    num = (((num << 5) + num) + (num >> 0x1b)) ^ *numPtr;
                    if (i <= 2)
                    {
                        break;
                    }
                    num2 = (((num2 << 5) + num2) + (num2 >> 0x1b)) ^ numPtr[1];
                    numPtr += 2;
                }
                return (num + (num2 * 0x5d588b65));
            }
        }
    }
}
