// Stand-in for the Android/iOS app project's start-up (MainActivity / AppDelegate): the phone runs QuanoLin's App.
namespace QuanoLin.Mobile.Host
{
    public static class Program
    {
        public static int Main(string[] args) => Phone.Run(args, () => new App());
    }
}
