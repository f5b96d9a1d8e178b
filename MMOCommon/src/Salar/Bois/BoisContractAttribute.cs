using System;

namespace Salar.Bois
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class BoisContractAttribute : Attribute
    {
        /// <summary>Specifies that fields should be serialized</summary>
        public Boolean Fields { get; set; }

        /// <summary>Specifies that properties should be serialized</summary>
        public Boolean Properties { get; set; }

        public BoisContractAttribute(Boolean fields, Boolean properties)
        {
            this.Fields = fields;
            this.Properties = properties;
        }

        public BoisContractAttribute() : this(true, true) { }
    }

}
