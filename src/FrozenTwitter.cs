/*
 * Declares an empty class with no fields, methods or behaviour.
 */
using RalviDex.Utils;

public class FrozenTwitter
{

}
