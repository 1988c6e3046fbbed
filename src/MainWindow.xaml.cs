/*
 * Restores the window's position, size and state from the application settings when it is built,
 * and writes them back when it closes. Dropping files on the item panel moves a drag image to
 * follow the cursor, passes the dropped paths to ExplorerAction and can then play a short drop
 * animation. A double-click or a context-menu command hands the selected list items to
 * ExplorerAction, then resets the topmost state and hides the menu. Most handlers reach the
 * ExplorerViewModel through DataContext, so DataContext must hold that type.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Threading;

using CastomLauncher.Properties;	//	Project -> Properties -> Settings.settings


namespace CastomLauncher
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the values restored here replace any set while
			// the XAML loads.
			MainWindowInit();
		}

		public void MainWindowInit()
		{
			//Bounds とは通常オブジェクトの位置と大きさをすべて含む矩形の枠を指します。
			this.Top = Settings.Default.Bounds.Top;
			this.Left = Settings.Default.Bounds.Left;

			this.Width = Settings.Default.Bounds.Width;
			this.Height = Settings.Default.Bounds.Height;
			// The state is set after the bounds, so a window restored as maximized still has the
			// saved normal bounds to return to.
			this.WindowState = Settings.Default.WindowState;
		}


		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Bounds are saved only in the Normal state; in any other state the bounds saved
			// earlier stay as they were.
			if (this.WindowState == WindowState.Normal)
			{
				// Negative positions are clamped so the next launch starts on screen. For example,
				// a window dragged to Left -20 is saved at Left 0.
				if (Left < 0)
				{
					Left = 0;
				}
				if (Top < 0)
				{
					Top = 0;
				}
				if (Width < 0)
				{
					this.Width = 0;
				}
				if (Height < 0)
				{
					this.Height = 0;
				}
				// The int casts drop fractions, so a Width of 800.6 is stored as 800.
				Settings.Default.Bounds = new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height);
				Settings.Default.WindowState = WindowState.Normal;
			}
			else if (this.WindowState == WindowState.Minimized)
			{
				// A minimized window is saved as Normal, so the app does not reopen minimized.
				Settings.Default.WindowState = WindowState.Normal;
			}
			else
			{
				Settings.Default.WindowState = this.WindowState;
			}
			// Persists the settings so they are there at the next launch.
			Settings.Default.Save();
		}

		/// <summary>
		/// Runs after each item action. It clears the topmost flag in both the view model, which
		/// keeps the bound toggle in step, and the window, then hides the context menu.
		/// </summary>
		private void initDisplayItem()
		{
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).TopmostIsChecked = false;
			Topmost = false;
			ContextMenu.Visibility = Visibility.Hidden;
		}

		private void ItemPanel_PreviewDragOver(object sender, DragEventArgs e)
		{
			// The cursor position relative to the window becomes the drag image's top-left margin
			// below.
			System.Windows.Point pos = e.GetPosition(this);
			// Docpanelにドラッグ移動していれば
			// ・ドロップ中Gifと現在位置の差分を計算
			// ・ドロップ中Gifに位置移動transformを付加

			if ((DataContext as CastomLauncher.ViewModel.ExplorerViewModel).AnimVisibleIsChecked == true)
			{
				//Gifにドラッグ位置移動Transform適用
				System.Windows.Media.TranslateTransform trans = new System.Windows.Media.TranslateTransform();
				// A fresh zero-offset transform replaces the image's previous RenderTransform, so
				// only the Margin sets where it appears.
				DDOnDisplayImage.RenderTransform = trans;

				DDOnDisplayImage.Margin = new Thickness(pos.X, pos.Y, 0, 0);
			}
		}

		/// <summary>
		/// Selects frame 0 before making the image visible, so a drag always starts on the first
		/// frame.
		/// </summary>
		private void ItemPanel_PreviewDragEnter(object sender, DragEventArgs e)
		{
			//ドロップ中Gifと透明MarginのWidth Height を 初期化
			//Gifの透過マージン幅（モデルの透過余白)を求める
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDOnDisplayImageUpdate(0);
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDAnimVisible = Visibility.Visible;
		}


		private void ItemPanel_PreviewDragLeave(object sender, DragEventArgs e)
		{
			//非表示にする
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDAnimVisible = Visibility.Hidden;
		}

		private void ItemPanel_PreviewDrop(object sender, DragEventArgs e)
		{
			AppLog.logger.Info("ItemPanel_PreviewDrop");
			// Receives the view model so the pasted items can reach the bound directory list.
			CastomLauncher.Model.ExplorerAction explorerAction = new CastomLauncher.Model.ExplorerAction((CastomLauncher.ViewModel.ExplorerViewModel)this.DataContext);

			explorerAction.dataPaste((string[])e.Data.GetData(System.Windows.DataFormats.FileDrop));

			// The animation needs both the user setting and the view model's permission flag.
			if ((DataContext as CastomLauncher.ViewModel.ExplorerViewModel).AnimVisibleIsChecked == true && (DataContext as CastomLauncher.ViewModel.ExplorerViewModel).IsDDAnimAllow)
			{
				// Not awaited. The async method returns at its first await, so this handler
				// finishes at once while the animation continues.
				DropAnimAsync((int)this.Height, (int)this.Width);
			}
			// Marks the drop as handled so it does not route any further.
			e.Handled = true;
		}


		/// <summary>
		/// Keeps the image inside an area derived from the window size. For a 720x1280 window the
		/// area ends at bottom 420 and right 830. An image at Top 500 is moved up to 420 and the
		/// fall is skipped. The method then shows frame 1 with the idle animation hidden for 3
		/// seconds, and finally restores frame 0 and the idle animation.
		/// </summary>
		public async void DropAnimAsync(int windowHeight, int windowWidth)
		{
			AppLog.logger.Info("DropAnimAsync");
			int viewBottom = windowHeight - 300;
			int viewRight = windowWidth - 450;

			bool isSleepSkip = false;
			if (DDOnDisplayImage.Margin.Top > viewBottom)
			{
				DDOnDisplayImage.Margin = new Thickness(DDOnDisplayImage.Margin.Left, viewBottom, 0, 0);
				isSleepSkip = true;
			}
			if (DDOnDisplayImage.Margin.Left > viewRight)
			{
				DDOnDisplayImage.Margin = new Thickness(viewRight, DDOnDisplayImage.Margin.Top, 0, 0);
			}

			if (isSleepSkip == false)
			{
				// アニメーションが終わる時間を待つ
				Model.AnimationTool.FallingMoveTo(DDOnDisplayImage, viewBottom, 0);
				// The sleep runs on a pool thread, which keeps the UI responsive. The await then
				// resumes on the UI thread, so the view model updates after it run there.
				await Task.Factory.StartNew(() => { Thread.Sleep(3000); });
			}

			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDOnDisplayImageUpdate(1);
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).AlwaysAnimVisible = Visibility.Hidden;
			await Task.Factory.StartNew(() => { Thread.Sleep(3000); });

			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDOnDisplayImageUpdate(0);
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).DDAnimVisible = Visibility.Hidden;
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).AlwaysAnimVisible = Visibility.Visible;
		}


		private void listViewItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			CastomLauncher.Model.ExplorerAction ExplorerAction = new Model.ExplorerAction(listViewItems.SelectedItems);
			ExplorerAction.SelectItemProcessStartExe();
			initDisplayItem();
		}


		/// <summary>
		/// Selects the clicked item, then places the menu at the cursor. If that would push the
		/// menu past the window edge, it is pulled back. For example, with a window width of 800
		/// and a menu width of 200 the limit is 585: a click at X 700 puts the menu at 585, and a
		/// click at X 300 puts it at 300.
		/// </summary>
		private void listViewItems_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// ListBoxItemの右クリックメソッドが動かなくて、
			// 個別でイベント登録していととても冗長なので、intelliSenseに注意
			var item = sender as ListBoxItem;
			if (item != null)
			{
				// 右クリック先をhit選択
				item.IsSelected = true;

				System.Windows.Point pos = e.GetPosition(this);
				//右クリック隠し
				double fixPosX = this.Width - ContextMenu.Width -15;
				double fixPosY = this.Height - ContextMenu.Height;
				if (pos.X < fixPosX)
				{
					fixPosX = pos.X;
				}
				if (pos.Y < fixPosY)
				{
					fixPosY = pos.Y;
				}
				ContextMenu.Margin = new Thickness(fixPosX, fixPosY, 0, 0);
				ContextMenu.Visibility = Visibility.Visible;
				// Handled stops the event, so the default right-click handling does not run after
				// the menu is shown.
				e.Handled = true;
			}
		}

		private void ContextMenu_Run(object sender, RoutedEventArgs e)
		{
			CastomLauncher.Model.ExplorerAction ExplorerAction = new Model.ExplorerAction(listViewItems.SelectedItems);
			ExplorerAction.SelectItemProcessStartExe();
			initDisplayItem();
		}
		private void ContextMenu_Readme(object sender, RoutedEventArgs e)
		{
			CastomLauncher.Model.ExplorerAction ExplorerAction = new Model.ExplorerAction(listViewItems.SelectedItems);
			ExplorerAction.SelectItemProcessStartReadme();
			initDisplayItem();
		}

		private void ContextMenu_FolderOpen(object sender, RoutedEventArgs e)
		{
			CastomLauncher.Model.ExplorerAction ExplorerAction = new Model.ExplorerAction(listViewItems.SelectedItems);
			ExplorerAction.SelectItemProcessStartOpenDir();
			initDisplayItem();
		}

		private void ContextMenu_TagEdit(object sender, RoutedEventArgs e)
		{
			// SelectedItem is null when nothing is selected, so the method returns without saving.
			ViewModel.DirectoryNodeViewModel GameDirectory = (ViewModel.DirectoryNodeViewModel)listViewItems.SelectedItem;
			if (GameDirectory == null)
			{
				return;
			}

			Model.JsonHandler JsonHandler = new CastomLauncher.Model.JsonHandler();
			// Writes the item's ItemInfo back to its directory through JsonHandler.
			JsonHandler.SaveItemInfo(GameDirectory.GameDirPath, GameDirectory.ItemInfo);

			initDisplayItem();
		}

		private void ContextMenu_Sort(object sender, RoutedEventArgs e)
		{
			new Model.ExplorerAction(listViewItems.SelectedItems);

			initDisplayItem();
		}

		private void TopmostButton_Click(object sender, RoutedEventArgs e)
		{
			ToggleButton target = sender as ToggleButton;
			Topmost = target.IsChecked.Value;
		}

		/// <summary>
		/// Starts the loop that steps the idle animation; the loop ends once the animation setting
		/// is off.
		/// </summary>
		private void AnimVisibleButton_Click(object sender, RoutedEventArgs e)
		{
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).StartAlwaysOnDisplayAnimAsync();
		}

		private void DirChangeButton_Click(object sender, RoutedEventArgs e)
		{
			// Flips the folder choice, then makes the view model reload the list for the new
			// folder.
			if ((DataContext as CastomLauncher.ViewModel.ExplorerViewModel).isDirSwitch)
			{
				(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).isDirSwitch = false;
			}
			else
			{
				(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).isDirSwitch = true;
			}
			(DataContext as CastomLauncher.ViewModel.ExplorerViewModel).TargetDirectryChange();
		}
	}
}
