/*
 * An internal enum with three key kinds, where None is the zero value.
 */
namespace com.dranelio.url.v6
{
    enum KeyType
    {
        None,
        PageKey,
        ContentKey
    }
}
