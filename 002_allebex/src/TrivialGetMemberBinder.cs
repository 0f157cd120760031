using System;
using System.Dynamic;

namespace allebex
{
    /// <summary>
    /// Carries only the member name into DynamicObject.TryGetMember, which never falls back.
    /// </summary>
    public class TrivialGetMemberBinder : GetMemberBinder
    {
        public TrivialGetMemberBinder(string name)
            : base(name, false)
        {
        }

        public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            throw new NotSupportedException();
        }
    }
}
