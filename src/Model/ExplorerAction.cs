/*
 * Turns dropped paths into launcher items or a new background, and opens the files or folders of
 * selected items. A paste shows a dummy tile at once and copies on a worker task. It then turns
 * the dummy into a real item with tags and a thumbnail, or removes it on failure. dataPaste needs
 * the view-model constructor; the SelectItem methods need the selection constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CastomLauncher.ViewModel;


namespace CastomLauncher.Model
{
	class ExplorerAction
	{
		private ExplorerViewModel explorerViewModel;
		private IList selectedItems;

		public ExplorerAction(ExplorerViewModel explorerViewModel)
		{
			this.explorerViewModel = explorerViewModel;
		}

		public ExplorerAction(IList selectedItems)
		{
			this.selectedItems = selectedItems;
		}

		// ドロップされたフォルダ・実行ファイルを項目に、pngを背景にする
		public void dataPaste(string[] paths)
		{
			if (paths == null)
			{
				return;
			}
			foreach (string path in paths)
			{
				string extention = Path.GetExtension(path).ToLower();
				// Only the extension with its dot is checked here, while the background check
				// below trims the dot; a folder is taken whatever its name.
				if (Directory.Exists(path) || ExplorerViewModel.ExtentionList.Contains(extention))
				{
					// Not awaited: each path starts its own copy and the loop goes on at once.
					PasteItemAsync(path);
				}
				else if (ExplorerViewModel.BackgroundImageExtention.Contains(extention.TrimStart('.')))
				{
					// Overwrites any earlier background beside the executable, so the last image
					// dropped wins.
					File.Copy(path, Directory.GetParent(Assembly.GetExecutingAssembly().Location) + @"\" + @"Backgraund.png", true);
					explorerViewModel.BackgraundImageUpdate();
				}
				else
				{
					AppLog.logger.Info("dataPaste skipped: " + path);
				}
			}
		}

		private async void PasteItemAsync(string path)
		{
			bool isDirectory = Directory.Exists(path);
			// For example C:\g\foo.exe lands in WorkFolderPath\foo\foo.exe, while a dropped folder
			// keeps its own name.
			string destination = Path.Combine(ExplorerViewModel.WorkFolderPath, isDirectory ? Path.GetFileName(path) : Path.GetFileNameWithoutExtension(path));

			// コピー中はダミーで表示
			int id = explorerViewModel.AddDirectory(destination, true);
			try
			{
				await Task.Factory.StartNew(() =>
				{
					// An existing item of that name ends the paste; nothing is merged or
					// overwritten.
					if (Directory.Exists(destination))
					{
						throw new IOException(destination + " already exists");
					}
					if (isDirectory)
					{
						CopyDirectory(path, destination);
					}
					else
					{
						Directory.CreateDirectory(destination);
						File.Copy(path, Path.Combine(destination, Path.GetFileName(path)));
					}
				});
			}
			catch (Exception ex)
			{
				// Any copy error lands here and takes the dummy tile away.
				AppLog.logger.Error("dataPaste failed: " + path, ex);
				explorerViewModel.DeleteDirectory(id);
				return;
			}

			explorerViewModel.DummyChangeDirectory(id);
			DirectoryNodeViewModel directory = explorerViewModel.Directorys[id];
			// A copied folder that already held ItemInfo.json keeps its tags; otherwise the item
			// starts with none.
			directory.ItemInfo = new JsonHandler().LoadItemInfo(destination);
			directory.getThumbnailAsync();
		}

		private static void CopyDirectory(string source, string destination)
		{
			Directory.CreateDirectory(destination);
			foreach (string file in Directory.GetFiles(source))
			{
				// Copies without overwrite; the recursion below copies subfolders to any depth.
				File.Copy(file, Path.Combine(destination, Path.GetFileName(file)));
			}
			foreach (string directory in Directory.GetDirectories(source))
			{
				CopyDirectory(directory, Path.Combine(destination, Path.GetFileName(directory)));
			}
		}

		public void SelectItemProcessStartExe()
		{
			foreach (DirectoryNodeViewModel directory in selectedItems)
			{
				string dirPath = Path.GetFullPath(directory.GameDirPath);
				// exe, lnk, urlの順で最初に見つかったもの
				string exePath = ExplorerViewModel.ExeExtention.SelectMany(extention => FileTool.SearchFile(dirPath, "*." + extention)).FirstOrDefault();
				if (exePath == null)
				{
					AppLog.logger.Info("No exe in " + dirPath);
					continue;
				}
				// Shell execute lets lnk and url files open; the item folder becomes the working
				// directory.
				Process.Start(new ProcessStartInfo(exePath) { UseShellExecute = true, WorkingDirectory = dirPath });
			}
		}

		public void SelectItemProcessStartReadme()
		{
			foreach (DirectoryNodeViewModel directory in selectedItems)
			{
				// Matches a file named readme with any extension, taking the first in name order.
				string readmePath = FileTool.SearchFile(directory.GameDirPath, "readme*").FirstOrDefault();
				if (readmePath == null)
				{
					AppLog.logger.Info("No readme in " + directory.GameDirPath);
					continue;
				}
				Process.Start(new ProcessStartInfo(readmePath) { UseShellExecute = true });
			}
		}

		public void SelectItemProcessStartOpenDir()
		{
			foreach (DirectoryNodeViewModel directory in selectedItems)
			{
				// Quoted so a path with spaces reaches explorer as one argument.
				Process.Start("explorer.exe", "\"" + Path.GetFullPath(directory.GameDirPath) + "\"");
			}
		}
	}
}
