// Stand-in for Unity's ad service, not the service: no ad is fetched, a line says one was shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Host.Say("ad: shown");
        }
    }
}
