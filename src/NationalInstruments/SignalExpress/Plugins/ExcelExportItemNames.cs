/*
 * Holds nine independent string properties with public getters and setters; there is no logic or
 * validation, so each may be left null or set to any text.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
    public class ExcelExportItemNames
    {
        public string date { get; set; }
        public string time { get; set; }
        public string unitLabel { get; set; }
        public string xDimension { get; set; }
        public string x0 { get; set; }
        public string deltaX { get; set; }
        public string name { get; set; }
        public string value { get; set; }
        public string xValue { get; set; }
    }
}
