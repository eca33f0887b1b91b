/*
 * Entry point that shows a splash screen, then creates the application, sets MainWindow.xaml as
 * its startup window and runs it.
 */
namespace Calculator {
    public partial class App : System.Windows.Application {
        public App () {
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.STAThreadAttribute()]
        public static void Main() {
            System.Windows.SplashScreen splashScreen = new System.Windows.SplashScreen("res/jalmenex.png");
            // Passing true lets the splash close itself once the application finishes loading.
            splashScreen.Show(true);
            Calculator.App app = new Calculator.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
