/*
 * Internal contract requiring one parameterless void method, calcTotalHoursDisplayed, from
 * implementers.
 */
namespace LogIt
{
    internal interface EntryForm
    {
        void calcTotalHoursDisplayed();
    }

}
