/*
 * Small shared helpers: a named item holding a numeric Unknown value, icon caching into an image
 * list, array comparison, string parsing by type, clipboard copying with an error message, and
 * culture setup at startup.
 */
using System;

namespace mxwDotNetCS.Helpers
{
    public class mxwItem
    {
        /// <summary>
        /// One shared instance, with Unknown 0 and a null Name, that stands in for "no item".
        /// </summary>
        private static mxwItem m_EmptyItem = new mxwItem();

        public static mxwItem EmptyItem
        {
            get { return m_EmptyItem; }
        }

        private long m_Unknown;

        public long Unknown
        {
            get { return m_Unknown; }
            set { m_Unknown = value; }
        }

        string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
    
    public class DotNetCSHelpers
    {
        public static int AddIcon(System.Windows.Forms.ImageList list, IntPtr h)
        {
            int imageIndex = -1;
            if (h != IntPtr.Zero)
            {
                // The handle's decimal text is the image key, so the same handle is converted and
                // added only once.
                imageIndex = list.Images.IndexOfKey(h.ToString());
                if (imageIndex < 0)
                {
                    System.Drawing.Icon i = System.Drawing.Icon.FromHandle(h);
                    list.Images.Add(h.ToString(), i);
                }
                // Looked up again so the index is correct whether the icon was just added or
                // already present; a zero handle returns -1.
                imageIndex = list.Images.IndexOfKey(h.ToString());
            }

            return imageIndex;
        }

        public static bool ObjectArrayEquals(object[] one, object[] two)
        {
            // True for the same reference, including both null; otherwise both arrays must be
            // non-null.
            if (one == two)
                return true;

            if (one.Length != two.Length)
                return false;

            for (int i = 0; i < one.Length; i++)
            {
                // object.Equals compares by value where the element type overrides Equals, and
                // treats two null elements as equal.
                if (!object.Equals(one[i], two[i]))
                    return false;
            }

            return true;
        }

        public static object GetStringAsType(Type t, string value)
        {
            if (t.Equals(typeof(double)))
            {
                // Parses with the current culture and throws on text that is not a number; types
                // other than double and bool get the string back unchanged.
                return double.Parse(value);
            }
            else if (t.Equals(typeof(bool)))
            {
                return bool.Parse(value);
            }
            else
            {
                return value;
            }
        }

        public static void CopyToClipboard(System.Windows.Forms.IWin32Window owner, string str)
        {
            try
            {
                // SetText throws for a null or empty string as well as when the clipboard is busy;
                // any exception is shown as an error box instead of propagating.
                System.Windows.Forms.Clipboard.SetText(str);
            }
            catch (System.Exception)
            {
                System.Windows.Forms.MessageBox.Show(owner,
                    Properties.Resources.IDS_COPY_CLIPBOARD_ERROR,
                    Properties.Resources.IDS_ERROR,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public static void Initialize()
        {
            mxwDotNetCS.Properties.Resources.Culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Makes resource lookups and UI text follow the thread's regional culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Reading the static property forces MessageSink's static initialization to run now.
            MessageSink s = MessageSink.Sink;
        }
    }
}
