/*
 * A marker attribute with no data, allowed on methods only.
 */
using System;


namespace torverix.test.tools
{
    [AttributeUsage(AttributeTargets.Method)]
    public class Test : Attribute
    {
    }
}
