/*
 * Holds four strings for a sweep parameter: a type, a start, a stop and a data ID. They are set
 * together by the constructor and can be read or replaced through plain properties. No value is
 * parsed or checked, so start and stop stay as text for whatever reads them.
 */
using System;

namespace mxwDotNetCS.Project_Analyzer
{
    public class SweepParamData
    {
        string m_Type;
        string m_Start;
        string m_Stop;

        string m_DataID;


        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        public string Stop
        {
            get { return m_Stop; }
            set { m_Stop = value; }
        }

        public string DataID
        {
            get { return m_DataID; }
            set { m_DataID = value; }
        }


        public SweepParamData(string type, string start, string stop, string dataID)
        {
            Type = type;
            Start = start;
            Stop = stop;
            DataID = dataID;

        }
    }
}
