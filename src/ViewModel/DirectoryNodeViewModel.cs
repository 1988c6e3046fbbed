/*
 * One launcher tile: name, game folder, tags, copy-in-progress flag and a thumbnail that notifies
 * the view when set. getThumbnailAsync picks an image file on a worker task and decodes it small.
 */
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;


namespace CastomLauncher.ViewModel
{
    class DirectoryNodeViewModel : ViewModelBase
    {
        public string Name { get; set; }

        public string GameDirPath { get; set; }

        public Model.ItemInfo ItemInfo { get; set; }

        // コピー中のダミー項目
        public bool DummyFLG { get; set; }

        private BitmapSource _thumbnails;
        public BitmapSource Thumbnails
        {
            get
            {
                return _thumbnails;
            }
            set
            {
                _thumbnails = value;
                OnPropertyChanged("Thumbnails");
            }
        }

        public string getThumbnailsPath()
        {
            // コピー前はフォルダがない
            if (!Directory.Exists(GameDirPath))
            {
                return null;
            }
            string thumbnailsPath = Path.Combine(GameDirPath, ExplorerViewModel.ThumbnailsName);
            if (File.Exists(thumbnailsPath))
            {
                return thumbnailsPath;
            }
            // Fallback: the first file in directory listing order whose lowercased extension, dot
            // removed, is in ThumbnailImageExtention; null when there is none.
            return Directory.GetFiles(GameDirPath).FirstOrDefault(file => ExplorerViewModel.ThumbnailImageExtention.Contains(Path.GetExtension(file).TrimStart('.').ToLower()));
        }

        public async void getThumbnailAsync()
        {
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Decoded to 198x108 and frozen, so it can be made off the UI thread; a null path
                // leaves Thumbnails null.
                Thumbnails = Model.FileThumbnailExtractor.GetThumbnail(getThumbnailsPath(), 198, 108);
            });
        }
    }
}
