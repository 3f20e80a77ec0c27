/*
 * Evaluates three operands as boxed doubles and reports whether the second lies strictly between
 * the first and third; for example 1, 2, 3 gives true, while 1, 1, 3 gives false.
 */
using System;
using mxwDotNetCS.Helpers;

namespace mxwDotNetCS.Project_Analyzer
{
    public class Between : Operator
    {
        public override object Eval()
        {
            if (Operands.Count != 3)
            {
                MessageSink.Sink.SendDebugFail(this, new Exception("Incorrect number of operands for Between operator. Only accepts 3"));
            }

            double val1 = (double)Operands[0].Eval();
            double val2 = (double)Operands[1].Eval();
            double val3 = (double)Operands[2].Eval();
            return (val1 < val2 && val2 < val3);
        }
    }
}
