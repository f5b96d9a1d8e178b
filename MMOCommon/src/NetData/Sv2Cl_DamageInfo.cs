/*
 * Message naming the damaging item by id, plus a chunk byte; the default constructor sets both to
 * zero.
 */
using System;
using MMO.Common.Mathv;

namespace MMO.Common.NetData
{
    public class Sv2Cl_DamageInfo : Data
    {
        public override EDataType Type { get { return EDataType.Sv2Cl_DamageInfo; } }

        public int casterItemId;
        public byte chunkId;

        public Sv2Cl_DamageInfo() 
            :this(0, 0)
        { }

        public Sv2Cl_DamageInfo(int casterId, byte chunk)
        {
            this.casterItemId = casterId;
            this.chunkId = chunk;
        }
    }
}
