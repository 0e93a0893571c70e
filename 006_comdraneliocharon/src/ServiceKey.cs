/*
 * Key pairing a service id with an environment; two keys are equal when both values match.
 */
using com.dranelio.enums;

namespace com.dranelio.charon
{
    public class ServiceKey
    {
        public int ServiceId { get; private set; }
        public Environment Environment { get; private set; }

        public ServiceKey(int serviceId, Environment environment)
        {
            ServiceId = serviceId;
            Environment = environment;
        }

        public override bool Equals(object obj)
        {
            ServiceKey target = obj as ServiceKey;
            if (target == null)
            {
                return false;
            }

            return target.ServiceId == ServiceId && target.Environment == Environment;
        }

        public override int GetHashCode()
        {
            // Combines both compared values; for example ServiceId 4 and an environment hashing to
            // 1 give (17 * 23 + 4) * 23 + 1 = 9086.
            int result = 17;
            result = result * 23 + ServiceId.GetHashCode();
            result = result * 23 + Environment.GetHashCode();
            return result;
        }
    }
}
