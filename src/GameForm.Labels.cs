/*
 * Turns integers into display text: one method puts a decimal point inside an integer's digits,
 * and the others turn a class code into a label, with 0 handled as its own case.
 */
using System.Text;
using java.lang;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        public string JComma(int TValue, int TPos)
        {
            StringBuilder strValue = new StringBuilder(JString.ValueOf(TValue));
            // For 1234 and TPos 2 this gives "12.34"; a minus sign counts as a position.
            strValue.Insert(TPos, ".");
            return strValue.ToString();
        }
        internal static string JClass(int TClass)
        {
            return JClass(TClass, 0);
        }
        internal static string JClass(int TClass, int TMode)
        {
            string strC = string.Empty;
            if (TClass == 0)
            {
                strC = LT("無所属");
            }
            else if (TMode == 0)
            {
                // Code 23 gives year 3 and group 3, passed together as one tab-separated argument.
                strC = LT("<0>年<1>組", ((TClass / 10) + 1) + "\t" + (TClass % 10));
            }
            else
            {
                strC = LT("<0>年生", (TClass / 10) + 1);
            }
            return strC;
        }

    }
}
