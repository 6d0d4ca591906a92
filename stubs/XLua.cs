// Stand-in for xLua: the hotfix attribute, which has no effect here.
using System;

namespace XLua
{
    [Flags]
    public enum HotfixFlag { Stateless = 0 }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag e = HotfixFlag.Stateless) { }
    }
}
