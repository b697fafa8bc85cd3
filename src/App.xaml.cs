using System.Windows;

namespace BrainDescript
{
    public partial class App : Application
    {
        //Startup
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The first command-line argument names a data file, which MainWindow loads in
            // Window_Loaded.
            if (e.Args.Length > 0)
            {
                Properties["ArbitraryArgName"] = e.Args[0];
            }
        }
    }
}
