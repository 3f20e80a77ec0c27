/*
 * Describes an execution dependency between two analyzed blocks and builds one from strings,
 * resolving block IDs against a list of BlockData. The dependency kind is stored as a power of two
 * of the parsed type number, so the enum works as a bit set. One factory pairs two blocks named by
 * ID. The other pairs a named block with a hardware generation block found before it in the list.
 */
using System;
using System.Collections.Generic;
using mxwDotNetCS.Helpers;
namespace mxwDotNetCS.Project_Analyzer
{
    public class ExecutionDependencyData
    {
        /// <summary>
        /// A single shared instance is returned by None, so changing its properties changes it for
        /// every caller. Its blocks stay null.
        /// </summary>
        private static ExecutionDependencyData s_NoDep = new ExecutionDependencyData(ExecutionDependencyType.None);
        private BlockData m_SourceBlock;
        private BlockData m_OtherBlock;
        private ExecutionDependencyType m_DependencyType;

        public ExecutionDependencyData(ExecutionDependencyType type)
        {
            this.DependencyType = type;
        }



        public ExecutionDependencyData()
        {
        }

        public static bool TryCreate(string src, string other, string type, List<BlockData> blocks, out ExecutionDependencyData ret)
        {
            ret = null;
            long sourceID;
            long otherID;
            long typeNumber;

            if (!long.TryParse(src, out sourceID))
                return false;

            if (!long.TryParse(other, out otherID))
                return false;

            if (!long.TryParse(type, out typeNumber))
                return false;

            ret = new ExecutionDependencyData();

            // For example, a type string of "3" gives 2^3 = 8, cast to the enum.
            ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2.0, typeNumber);


            // Later blocks with a matching ID overwrite earlier ones. If src and other are the
            // same ID, only SourceBlock is ever set, so resolution fails.
            foreach (BlockData block in blocks)
            {
                if (block.ID == sourceID)
                {
                    ret.SourceBlock = block;
                }
                else if (block.ID == otherID)
                {
                    ret.OtherBlock = block;
                }
            }

            // Unparsable strings return false quietly, but IDs that parse and match no block also
            // send a debug failure.
            if (ret.SourceBlock == null || ret.OtherBlock == null)
            {
                MessageSink.Sink.SendDebugFail(null, new Exception("Unable to resolve execution dependency"));
                ret = null;
                return false;
            }

            return true;
        }

        public static bool TryCreate(string src, string type, List<BlockData> blocks, out ExecutionDependencyData ret)
        {
            ret = null;
            long sourceID;
            long typeNumber;

            if (!long.TryParse(src, out sourceID))
                return false;

            if (!long.TryParse(type, out typeNumber))
                return false;

            BlockData hardware = null;
            BlockData target = null;

            // The scan stops at the first block with the source ID, so the hardware block is the
            // last hardware generation block before it. For the list [HW1, HW2, target, HW3] it
            // picks HW2. A source block that is itself of hardware kind is taken as the target.
            foreach (BlockData block in blocks)
            {
                if (block.ID == sourceID)
                {
                    target = block;
                    break;
                }
                else if (block.BlockKind == BlockData.mxwBlockKind.mxwHWGenerationBlockKind)
                {
                    hardware = block;
                }
            }

            if (hardware != null && target != null)
            {
                ret = new ExecutionDependencyData();

                ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2.0, typeNumber);

                ret.SourceBlock = target;
                ret.OtherBlock = hardware;

                return true;
            }

            // Returns no debug message here, unlike the overload that takes two IDs.
            return false;
        }

        public static ExecutionDependencyData None
        {
            get
            {
                return ExecutionDependencyData.s_NoDep;
            }
        }
        public ExecutionDependencyType DependencyType
        {
            get
            {
                return this.m_DependencyType;
            }
            set
            {
                this.m_DependencyType = value;
            }
        }
        public BlockData OtherBlock
        {
            get
            {
                return this.m_OtherBlock;
            }
            set
            {
                this.m_OtherBlock = value;
            }
        }
        public BlockData SourceBlock
        {
            get
            {
                return this.m_SourceBlock;
            }
            set
            {
                this.m_SourceBlock = value;
            }
        }
    }
}
