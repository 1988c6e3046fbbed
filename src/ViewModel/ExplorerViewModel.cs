/*
 * Supplies the launcher window's bindable data: the subdirectories of the current work folder with
 * their stored item info and thumbnails, skin images, and frame lists for a drag animation and an
 * idle animation. Flipping isDirSwitch and calling TargetDirectryChange switches between the
 * "WORK" and "GAME" folders, rebuilds Directorys and raises change notifications. The background,
 * the directory list and the skin path load lazily on first read. The animation frames load on a
 * background task started by the first read, so those reads return null until loading finishes.
 * Both animation visibilities read through the IsAnimation setting and report Hidden while it is
 * off.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using System.Windows;


namespace CastomLauncher.ViewModel
{
    class ExplorerViewModel : ViewModelBase
    {
        /// <summary>
        /// True selects "WORK" and false selects "GAME" in TargetDirectryChange.
        /// </summary>
        public bool isDirSwitch { get; set; }

        /// <summary>
        /// Static, so all instances share it. It is a relative path, which Directory.GetDirectories
        /// resolves against the process's current directory.
        /// </summary>
        public static string WorkFolderPath { get; set; } = "GAME";

        public void TargetDirectryChange()
        {
            if (isDirSwitch) { WorkFolderPath = "WORK"; }
            else { WorkFolderPath = "GAME"; }

            // Raised before Directorys is rebuilt, so bindings see the new folder name first.
            OnPropertyChanged("WorkFolderPath");

            // fullpathに対しgetDirectorysでDirectorys作成
            Directorys = GetDirectorys(WorkFolderPath);
            // UISwitchImage is rebuilt from isDirSwitch on every read, so this notification makes
            // the bound switch image reload.
            OnPropertyChanged("UISwitchImage");

        }

        public static string assetsPath { get; } = "Assets";

        public static string ThumbnailsName { get; } = "Thumbnail.jpg";
        public static string[] BackgroundImageExtention { get; } = new string[] { "png" };
        public static string[] ThumbnailImageExtention { get; } = new string[] { "png", "jpg", "jpeg" };
        public static string[] ExeExtention { get; } = new string[] { "exe", "lnk", "url" };
        public static string[] ExtentionList { get; } = new string[] { ".exe", ".lnk", ".url", "" };


        private bool _topmostIsChecked;
        public bool TopmostIsChecked
        {
            get
            {
                return _topmostIsChecked;
            }
            set
            {
                _topmostIsChecked = value;
                OnPropertyChanged("TopmostIsChecked");

            }
        }


        // image source
        private System.Windows.Media.Imaging.BitmapSource _backgraundImage;
        public System.Windows.Media.Imaging.BitmapSource BackgraundImage
        {
            get
            {
                // Loads Backgraund.png from the executable's folder, scaled to 1280x720, and keeps
                // it until it is set to null.
                if (_backgraundImage == null)
                {
                    string backgraundFilePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location) + @"\" + @"Backgraund.png";
                    _backgraundImage = Model.FileThumbnailExtractor.GetThumbnail(backgraundFilePath, 1280, 720);
                }

                return _backgraundImage;
            }
            set
            {
                _backgraundImage = value;
                OnPropertyChanged("BackgraundImage");

            }
        }
        public void BackgraundImageUpdate()
        {
            // Setting null raises the change, and the getter then finds null and reloads the file,
            // so the bound image refreshes from disk.
            BackgraundImage = null;
        }




        private DirectoryNodeViewModelCollection _directorys;

        public DirectoryNodeViewModelCollection Directorys
        {
            get
            {
                if (_directorys == null)
                {
                    _directorys = GetDirectorys(WorkFolderPath);
                }
                return _directorys;
            }
            set
            {
                if (Equals(_directorys, value))
                {
                    // 更新の必要はありません。
                    return;
                }
                _directorys = value;
                OnPropertyChanged("Directorys");
            }
        }

        /// <summary>
        /// Turns each immediate subdirectory into a node with its ItemInfo loaded through
        /// JsonHandler. For example, "GAME\Foo" gets Name "Foo" and GameDirPath "GAME\Foo".
        /// Thumbnails are not set when the list is returned.
        /// </summary>
        public DirectoryNodeViewModelCollection GetDirectorys(string fullPath)
        {
            var directorys = new DirectoryNodeViewModelCollection();
            Model.JsonHandler JsonHandler = new CastomLauncher.Model.JsonHandler();
            foreach (DirectoryNodeViewModel directory in Directory.GetDirectories(fullPath).Select(name => new DirectoryNodeViewModel()
            {
                Name = Path.GetFileName(name),
                GameDirPath = name,
                ItemInfo = JsonHandler.LoadItemInfo(name),
            }
            ))
            {
                directorys.Add(directory);
            }
            // Not awaited, so the list is returned while the thumbnails are still being loaded.
            GetDirectorysThumbnail(directorys);
            return directorys;
        }


        /// <summary>
        /// Loads the thumbnails one after another at 198x108 on a pool thread, so the Thumbnails
        /// properties are assigned off the UI thread.
        /// </summary>
        public async void GetDirectorysThumbnail(DirectoryNodeViewModelCollection childDirectorys)
        {
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                foreach (DirectoryNodeViewModel directory in childDirectorys)
                {
                    //同期処理でThumbnails作成
                    directory.Thumbnails = Model.FileThumbnailExtractor.GetThumbnail(directory.getThumbnailsPath(), 198, 108);
                }
            });
        }


        /// <summary>
        /// Returns the new entry's index, assuming Add appends. With 3 entries, the new one gets
        /// index 3.
        /// </summary>
        public int AddDirectory(string path, bool isDummy)
        {
            var directory = new DirectoryNodeViewModel() { DummyFLG = isDummy, Name = Path.GetFileName(path), GameDirPath = path };

            Directorys.Add(directory);
            directory.getThumbnailAsync();
            return Directorys.Count() - 1;
        }
        /// <summary>
        /// Expects an index from AddDirectory. It clears the dummy flag and the thumbnail, then
        /// notifies the list binding.
        /// </summary>
        public void DummyChangeDirectory(int directoryID)
        {
            Directorys[directoryID].DummyFLG = false;
            Directorys[directoryID].Thumbnails = null;
            OnPropertyChanged("Directorys");
        }



        public void DeleteDirectory( int directoryID)
        {
            // Later entries shift down by one, so indices returned earlier for them no longer
            // match.
            Directorys.RemoveAt(directoryID);

            OnPropertyChanged("Directorys");
        }



        private string _skinPath;
        public string SkinPath
        {
            get
            {
                if (_skinPath == null)
                {
                    // Cached path made of the executable folder, "Assets" and the Skin setting's
                    // folder name.
                    _skinPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location) + @"\" + assetsPath + @"\" + Properties.Settings.Default.Skin;
                }
                return _skinPath;
            }
            set
            {
                // Clears the cache and stores the setting, so the next read builds the path from
                // the new skin. No change is raised.
                _skinPath = null;
                Properties.Settings.Default.Skin = value;
            }
        }


        public System.Windows.Media.Imaging.BitmapSource UISwitchImage
        {
            get
            {
                System.Windows.Media.Imaging.BitmapSource bitmapSource;
                //複数スキン対応のため
                if (isDirSwitch)
                {
                    // Each read loads the file again at 128x64; nothing is cached.
                    bitmapSource = Model.FileThumbnailExtractor.GetThumbnail(SkinPath + @"\" + "UIswitchON.png", 128, 64);
                }
                else
                {
                    bitmapSource = Model.FileThumbnailExtractor.GetThumbnail(SkinPath + @"\" + "UIswitchOFF.png", 128, 64);

                }
                return bitmapSource;
            }
        }


        //一時的にアニメーションを終了させるフラグ
        public bool AnimVisibleIsChecked
        {
            get
            {
                return Properties.Settings.Default.IsAnimation;
            }
            // The value lives in the IsAnimation setting. Both visibility getters read that
            // setting, so their changes are raised here as well.
            set
            {
                Properties.Settings.Default.IsAnimation = value;

                // ビューから呼ばれる場合プロパティ先にあるfield変数は対象外＝更新されない
                // なのでこの場でフラグを立てる操作
                OnPropertyChanged("DDAnimVisible");
                OnPropertyChanged("AlwaysAnimVisible");
                OnPropertyChanged("AnimVisibleIsChecked");
            }
        }

        //DDアニメーション権限フラグ
        // 本来Visibleになるはずがマウスオーバーでもques sp 実行
        // 付け焼き刃に権限フラグを建ててます
        bool _isDDAnimAllow = true;
        /// <summary>
        /// Read by the window's drop handler before the drop animation plays; changing it raises no
        /// notification.
        /// </summary>
        public bool IsDDAnimAllow
        {
            get
            {
                return _isDDAnimAllow;
            }
            set
            {
                _isDDAnimAllow = value;
            }
        }

        private Visibility _dDAnimVisible = System.Windows.Visibility.Hidden;
        public Visibility DDAnimVisible
        {
            get
            {
                //falseならアニメーションを非表示
                if (!Properties.Settings.Default.IsAnimation)
                {
                    return Visibility.Hidden;
                }
                return _dDAnimVisible;
            }
            set
            {
                _dDAnimVisible = value;
                OnPropertyChanged("DDAnimVisible");
            }
        }

        /// <summary>
        /// Defaults to Visible, the enum's zero value, so the idle animation shows unless it is set
        /// otherwise.
        /// </summary>
        private Visibility _alwaysAnimVisible;
        public Visibility AlwaysAnimVisible
        {
            get
            {
                //falseならアニメーションを非表示
                if (!Properties.Settings.Default.IsAnimation)
                {
                    return Visibility.Hidden;
                }
                return _alwaysAnimVisible;
            }
            set
            {
                _alwaysAnimVisible = value;
                OnPropertyChanged("AlwaysAnimVisible");
            }
        }


        //ドラッグ中アニメーションのための
        //プロパティ
        // Animation GIF
        private static System.Collections.ArrayList _dDOnDisplayImageList;
        private int _dDOnDisplayImageNum;
        public System.Windows.Media.Imaging.BitmapSource DDOnDisplayImage
        {
            get
            {
                if (_dDOnDisplayImageList == null)
                {
                    // Frames are the skin folder's DD_*.png files.
                    var fileNames = Model.FileTool.SearchFile(SkinPath, "DD_*.png");

                    //非同期のためアニメーションが最初は途切れています…..
                    getDDAnimImageList(SkinPath, fileNames);

                    //外部から読み込めなかったら、帰ってKill
                    if (_dDOnDisplayImageList == null || _dDOnDisplayImageList.Count < fileNames.Count())
                    {
                        return null;
                    }
                }
                // The frame index comes from DDOnDisplayImageUpdate; the window uses 0 and 1.
                return (System.Windows.Media.Imaging.BitmapSource)_dDOnDisplayImageList[_dDOnDisplayImageNum];
            }
        }
        private async static void getDDAnimImageList(string skinPath, string[] fileNames)
        {
            Model.ImageAnimation ImageAnimation = new Model.ImageAnimation();

            // The field is static, so once loaded the frames are shared by all instances and never
            // loaded again.
            _dDOnDisplayImageList = await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                return ImageAnimation.getAnimImage(fileNames);
            });
        }

        // Animation 表示位置・番号切替
        public void DDOnDisplayImageUpdate(int animNum)
        {
            // Only the index changes; the notification makes the binding read the frame again.
            _dDOnDisplayImageNum = animNum;
            OnPropertyChanged("DDOnDisplayImage");
        }

        // Animation GIF
        private static System.Collections.ArrayList _alwaysOnDisplayImageList;
        private int _alwaysOnDisplayImageNum;
        public System.Windows.Media.Imaging.BitmapSource AlwaysOnDisplayImage
        {
            get
            {
                if (_alwaysOnDisplayImageList == null)
                {
                    // Frames are the skin folder's Nomal_*.png files, loaded the same way as the
                    // drag frames.
                    var fileNames = Model.FileTool.SearchFile(SkinPath, "Nomal_*.png");

                    //非同期のためアニメーションが最初は途切れています…..
                    getAlwaysOnDisplayAnimImageList(SkinPath, fileNames);

                    //外部から読み込めなかったら、帰ってKill
                    if (_alwaysOnDisplayImageList == null || _alwaysOnDisplayImageList.Count < fileNames.Count())
                    {
                        return null;
                    }
                }
                return (System.Windows.Media.Imaging.BitmapSource)_alwaysOnDisplayImageList[_alwaysOnDisplayImageNum];
            }
        }

        private async static void getAlwaysOnDisplayAnimImageList(string skinPath, string[] fileNames)
        {
            Model.ImageAnimation ImageAnimation = new Model.ImageAnimation();

            _alwaysOnDisplayImageList = await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                return ImageAnimation.getAnimImage(fileNames);
            });
        }

        // Animation 表示位置・番号切替
        public void AlwaysOnDisplayImageUpdate(int animNum)
        {
            _alwaysOnDisplayImageNum = animNum;
            OnPropertyChanged("AlwaysOnDisplayImage");
        }


        // async/awaitで実装する
        public async void StartAlwaysOnDisplayAnimAsync()
        {
            // Each call starts its own loop. The setting is checked before each one-second wait,
            // so the loop stops within about a second after the setting turns off.
            int index = 0;

            while (AnimVisibleIsChecked)
            {
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(1000);
                });

                // Skipping keeps the loop polling each second until the frames have loaded.
                if (_alwaysOnDisplayImageList == null) { continue; }
                if (_alwaysOnDisplayImageList.Count == 0) { continue; }    //1pxのgifを回避

                _alwaysOnDisplayImageNum = index;
                OnPropertyChanged("AlwaysOnDisplayImage");

                index++;
                // Wraps the index, so with 4 frames the sequence is 0, 1, 2, 3, 0.
                if (index == _alwaysOnDisplayImageList.Count) { index = 0; }
            }
        }

    }
}
