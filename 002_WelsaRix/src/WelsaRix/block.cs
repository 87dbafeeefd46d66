/*
 * Models a block as an index with two status flags, where equality and hashing use only the index,
 * so blocks with the same index match in hashed collections even if their flags differ.
 */
using System;
namespace WelsaRix
{

    class block : IEquatable<block>
    {
        private Int32 blockidx;
        private bool blockstatus;
        private bool badblock;

        public int Blockidx
        {
            get { return blockidx; }
            set { blockidx = value; }
        }

        public bool BlockStatus
        {
            get { return blockstatus; }
            set { blockstatus = value; }
        }
        public bool BadBlock
        {
            get { return badblock; }
            set { badblock = value; }
        }

        public override bool Equals(object obj)
        {
        // A null or non-block argument becomes null here, so the result is false.
        return Equals(obj as block);
        }
        public override int GetHashCode()
        {
            // Uses the index as the hash, which matches Equals ignoring both flags.
            return Blockidx;
        }
        public bool Equals(block obj)
        {
            return obj != null && obj.Blockidx == this.Blockidx;
        }
        public block(Int32 blockidx)
        {
            Blockidx = blockidx;
        }


    }

}
