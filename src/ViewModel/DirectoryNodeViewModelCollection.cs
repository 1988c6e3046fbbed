using System.Collections.ObjectModel;


namespace CastomLauncher.ViewModel
{
    // ListBoxが監視するタイル一覧
    class DirectoryNodeViewModelCollection : ObservableCollection<DirectoryNodeViewModel>
    {
    }
}
