// Stand-in for the rate-us window plug-in (RateUsManager): it only prints that the window shows.
namespace AppAdvisory.VSRATE
{
    public class RateUsManager
    {
        public static void ShowRateUsWindows()
        {
            System.Console.WriteLine("Rate us window shown");
        }
    }
}
