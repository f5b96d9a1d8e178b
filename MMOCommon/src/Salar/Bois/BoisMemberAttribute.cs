/*
 * Marks a field or property with an index and an inclusion flag; constructors that omit them
 * default the index to -1 and inclusion to true.
 */
using System;

namespace Salar.Bois {
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class BoisMemberAttribute : Attribute {

        public Int32 Index { get; private set; }
        public Boolean Included { get; private set; }

        public BoisMemberAttribute(Int32 index, Boolean included) {
            this.Index = index;
            this.Included = included;
        }
        public BoisMemberAttribute() : this(-1, true) { }

        public BoisMemberAttribute(Int32 index) : this(index, true) { }

        public BoisMemberAttribute(Boolean included) : this(-1, included) { }

    }

}
