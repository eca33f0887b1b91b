/*
 * Startup override that only hands control to the base WPF startup.
 */
using System.Windows;

namespace Calculator {
  public partial class App: Application {
    protected override void OnStartup( StartupEventArgs e ) {
      base.OnStartup( e );
    }
  }
}
