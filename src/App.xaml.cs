using System.Windows;

// log4netの設定はApp.config
[assembly: log4net.Config.XmlConfigurator(Watch = true)]


namespace CastomLauncher
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
