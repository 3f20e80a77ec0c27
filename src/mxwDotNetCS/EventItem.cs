/*
 * Holds one logged event (id, type, timestamp, title, details, message kind and its source items)
 * and renders it either as labeled text or as a tab-separated clipboard row. Each instance draws a
 * unique creation key from a shared counter, and CompareTo orders events newest first by that key.
 * Labels and type names come from localized resources. GetTabbedClipboardHeader and
 * GetClipboardText(true) emit the same five columns in the same order, so a header followed by
 * rows pastes as one table.
 */
using System;
using System.Collections.Generic;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class EventItem : IComparable<EventItem>
    {
        /// <summary>
        /// Shared by all instances and starting at 0, so the first key issued is 1; Interlocked
        /// keeps keys distinct when events are created on several threads.
        /// </summary>
        private static long s_LastKey;
        /// <summary>
        /// Set once per event in creation order, so no two events sort as equal.
        /// </summary>
        private readonly long m_Key = System.Threading.Interlocked.Increment(ref s_LastKey);
        private int m_ID;
        /// <summary>
        /// Only the full constructor creates this list, so an item built with the parameterless
        /// constructor, such as the default EmptyItem, keeps it null; SourceItem, ToString and
        /// GetClipboardText need an item from the full constructor.
        /// </summary>
        private List<mxwItem> m_Items;
        private EventType m_Type;
        private String m_Timestamp;
        private String m_Details;
        private String m_Tag;
        private MsgType m_MsgType;

        public delegate void GoToEventSourceHandler(object sender, long srcUnknown);

        public static EventItem EmptyItem
        {
            get { return s_EmptyItem; }
            set { s_EmptyItem = value; }
        }
        private static EventItem s_EmptyItem = new EventItem();

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Gives the first source, or mxwItem.EmptyItem when the list is empty, so callers can read
        /// Name without checking the count.
        /// </summary>
        public mxwItem SourceItem
        {
            get { if (SourceItems.Count > 0) return SourceItems[0]; else return mxwItem.EmptyItem; }
        }

        public List<mxwItem> SourceItems
        {
            get { return m_Items; }
        }

        public EventType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public String Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        /// <summary>
        /// Backed by the tag argument passed to the constructor.
        /// </summary>
        public String Title
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }
        public String Details
        {
            get { return m_Details; }
            set { m_Details = value; }
        }

        public MsgType MsgType
        {
            get { return m_MsgType; }
            set { m_MsgType = value; }
        }

        public EventItem(){}
        /// <summary>
        /// A source item is added only when unkn is nonzero; with unkn 0 the source name is dropped
        /// and SourceItems stays empty.
        /// </summary>
        public EventItem(int id, long unkn, EventType type, String time, String source, String tag, String details, MsgType msgType)
        {
            m_ID = id;
            m_Items = new List<mxwItem>();
            if (unkn != 0)
            {
                mxwItem item = new mxwItem();
                item.Unknown = unkn;
                item.Name = source;
                m_Items.Add(item);
            }
            m_Type = type;
            m_Timestamp = time;
            m_Tag = tag;
            m_Details = details;
            m_MsgType = msgType;
        }

        /// <summary>
        /// Newest first: by creation, in descending order because other is compared against this.
        /// A null other sorts first.
        /// </summary>
        public int CompareTo(EventItem other)
        {
            if (other == null) { return -1; }

            // Example: with this key 5 and other key 9, 9.CompareTo(5) is 1, so the later event 9
            // sorts ahead.
            return other.m_Key.CompareTo(this.m_Key);
        }

        public override string ToString()
        {
            // Each field goes on its own labeled line joined by CRLF; the details line has no
            // trailing break and keeps any line breaks of its own.
            String theStr = Properties.Resources.IDS_EVENT_TITLE + ": " + this.Title + "\r\n";
            theStr += Properties.Resources.IDS_EVENT_TYPE + ": " + this.EventTypeAsString() + "\r\n";
            theStr += Properties.Resources.IDS_EVENT_TIME + ": " + this.Timestamp + "\r\n";
            theStr += Properties.Resources.IDS_EVENT_SOURCE + ": " + this.SourceItem.Name + "\r\n";
            theStr += Properties.Resources.IDS_EVENT_DETAILS + ": " + this.Details;
            return theStr;
        }

        public static String GetTabbedClipboardHeader()
        {
            // Five columns, each closed by a tab, then a CRLF after the last: the same framing
            // each tabbed row from GetClipboardText uses.
            String theStr = Properties.Resources.IDS_EVENT_TYPE + "\t";
            theStr += Properties.Resources.IDS_EVENT_TIME + "\t";
            theStr += Properties.Resources.IDS_EVENT_SOURCE + "\t";
            theStr += Properties.Resources.IDS_EVENT_TITLE + "\t";
            theStr += Properties.Resources.IDS_EVENT_DETAILS + "\t\r\n";
            return theStr;
        }

        /// <summary>
        /// Tabbed output is one row in the event viewer's column order (type, time, source, title),
        /// then the details, as in GetTabbedClipboardHeader's five columns. Tabs and line
        /// breaks in text details become spaces so the row stays intact; non-text details get a
        /// placeholder.
        /// </summary>
        public String GetClipboardText(bool tabbed)
        {
            String theStr;

            if (tabbed)
            {
                theStr = this.EventTypeAsString() + "\t";
                theStr += this.Timestamp + "\t";
                theStr += this.SourceItem.Name + "\t";
                theStr += this.Title + "\t";
                if (this.MsgType == MsgType.mxwMsgTypeTextString)
                {
                    // Characters are swapped one for one, so "a\r\nb" becomes "a  b" with two
                    // spaces.
                    theStr += this.Details.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
                }
                else
                {
                    theStr += Properties.Resources.IDS_CANNOT_COPY_HTML;
                }
                theStr += "\t\r\n";
            }
            else
            {
                // The plain form is ToString's labeled block, with details left unchanged.
                theStr = this.ToString();
            }

            return theStr;

        }

        /// <summary>
        /// Convert EventType to string
        /// </summary>
        public String EventTypeAsString()
        {
            String theType = null;
            switch (Type)
            {
                case EventType.mxwEventInfo:
                    theType = Properties.Resources.IDS_EVENT_TYPE_INFO;
                    break;
                case EventType.mxwEventDataLoss:
                    theType = Properties.Resources.IDS_EVENT_TYPE_DATALOSS;
                    break;
                case EventType.mxwEventWarning:
                    theType = Properties.Resources.IDS_WARNING;
                    break;
                case EventType.mxwEventAlarm:
                    theType = Properties.Resources.IDS_EVENT_TYPE_ALARM;
                    break;
                case EventType.mxwEventError:
                    theType = Properties.Resources.IDS_ERROR;
                    break;
                case EventType.mxwEventAlarmOff:
                    theType = Properties.Resources.IDS_EVENT_TYPE_ALARM_OFF;
                    break;
                case EventType.mxwEvent:
                    theType = Properties.Resources.IDS_EVENT;
                    break;
                // Unlisted types give an empty string rather than null, so the text builders can
                // concatenate the result directly.
                default:
                    theType = "";
                    break;
            }

            return theType;
        }
    }
}
