using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// One image list shared by the plug-ins' trees, with an image per data type.
    /// </summary>
    public static class SharedImageList
    {
        private static readonly List<Guid> s_Types = new List<Guid>
        {
            Helpers.g_LVDoubleType,
            Helpers.g_LVBooleanType,
            Helpers.g_LVStringType,
            Helpers.g_LVDoubleArrayType,
            Helpers.g_LVWaveformType,
            Helpers.g_LVWaveformArrayType,
            Helpers.g_LVU32Type,
            Helpers.g_LVTimestampType,
            Helpers.g_LVTimestampArrayType,
            Helpers.g_LVEnumType,
        };

        private static ImageList s_ImageList;

        /// <summary>
        /// Created on first use; the images are blank placeholders.
        /// </summary>
        public static ImageList GlobalImageList
        {
            get
            {
                if (s_ImageList == null)
                {
                    s_ImageList = new ImageList();
                    s_ImageList.ImageSize = new Size(16, 16);
                    foreach (Guid type in s_Types)
                    {
                        s_ImageList.Images.Add(type.ToString(), new Bitmap(16, 16));
                    }
                }
                return s_ImageList;
            }
        }

        /// <summary>
        /// The index of the data type's image, -1 for a type without one.
        /// </summary>
        public static int ImageIndexByType(Guid type)
        {
            return s_Types.IndexOf(type);
        }

        public static int AddIcon(ImageList list, IntPtr iconHandle)
        {
            return DotNetCSHelpers.AddIcon(list, iconHandle);
        }
    }
}
