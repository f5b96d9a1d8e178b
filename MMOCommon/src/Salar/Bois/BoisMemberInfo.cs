/*
 * Internal holder of reflection results for one member: its MemberInfo, boolean flags classifying
 * the member's type, two enum classifications, and setter and getter delegates. It contains only
 * public fields and no logic.
 */
using System;
using System.Reflection;

namespace Salar.Bois
{
    internal class BoisMemberInfo
    {
        public MemberInfo Info;
        public Boolean IsNullable;
        public Type NullableUnderlyingType;
        public Boolean IsGeneric;
        public Boolean IsStringDictionary;
        public Boolean IsDictionary;
        public Boolean IsCollection;
        public Boolean IsArray;
        public Boolean IsSupportedPrimitive;
        public Boolean IsContainerObject;
        public Boolean IsStruct;
        internal EnBoisMemberType MemberType;
        internal EnBoisKnownType KnownType;
        public Function<object, object, object> PropertySetter;
        public BoisTypeCache.GenericGetter PropertyGetter;
    }

}
