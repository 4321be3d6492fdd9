/*
 * Declares three mode values with explicit integer codes zero through two.
 */
using System.Windows;

namespace SI5346
{
    public enum Si5436Mode
    {
        BertOnly = 0,
        BertDsoExternalClk = 1,
        BertDsoCdr = 2
    }
}
