/*
 * Frame drawn around a StripChart; the chart draws none.
 */
namespace TalroRix.VI
{
    public enum Border
    {
        None
    }
}
