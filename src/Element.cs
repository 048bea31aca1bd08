/*
 * Keeps a list of files and programs to launch, saves it in a binary settings file under the
 * user's application data folder, and shows it as icon-and-text items in a WPF ListBox. Callers
 * pass the same preallocated Element array to every method. The static ElementsCount records how
 * many leading slots are in use, and a null Path marks an empty slot. LoadElements sets that count
 * and creates the folder, so the other methods rely on it having run. AddNewElement appends one
 * entry to both the list box and the file, while RemoveElement compacts the array and calls
 * Reload, which rewrites the whole file and rebuilds the list.
 */
using System;


namespace Zapusk
{
    public static class Launcher
    {
        #region Константы. 
        /// <summary>
        /// LoadElements rejects a file whose stored version is greater than this; lower or equal
        /// versions are read with the same layout.
        /// </summary>
        private const int Version = 50;
        /// <summary>
        /// Expected first Int32 of the file; LoadElements returns ERROR_HEADER when it does not
        /// match.
        /// </summary>
        private const int FileHeader = 1178881110;

        #endregion

        public static string DataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Zapusk\\settings.vldf";

        /// <summary>
        /// A value type, so elements[i].Path = ... writes straight into the array slot, and
        /// elements[i] = elements[i + 1] copies all three fields.
        /// </summary>
        public struct Element
        {
            public string Description;
            public string Path;
            public bool IsApplication;
        }

        /// <summary>
        /// Shared by all methods whatever array they are given. LoadElements sets it, AddNewElement
        /// raises it and RemoveElement lowers it, and it is stored as the file's third Int32.
        /// </summary>
        private static int ElementsCount;

        /// <summary>
        /// Success returns 1, so the 0 here means a version failure and not an empty list.
        /// </summary>
        public const int ERROR_VERSION = 0;
        public const int ERROR_HEADER = -1;

        /// <summary>
        /// The file layout is Int32 header, Int32 version, Int32 count, then count pairs of
        /// length-prefixed strings (description, path). The array must have at least count slots,
        /// or the loop runs past its end.
        /// </summary>
        public static int LoadElements(Element[] elements)
        {
            if (new System.IO.FileInfo(DataFilePath).Exists)
            {
                System.IO.BinaryReader Reader = new System.IO.BinaryReader(System.IO.File.Open(DataFilePath, System.IO.FileMode.Open));
                if (Reader.ReadInt32() == FileHeader)
                {
                    if (Reader.ReadInt32() <= Version)
                    {
                        // Overwrites the static count. If the value is zero or negative, no
                        // entries are read.
                        ElementsCount = Reader.ReadInt32();
                        if (ElementsCount > 0)
                        {
                            for (int i = 0; i != ElementsCount; i++)
                            {
                                elements[i].Description = Reader.ReadString();
                                elements[i].Path = Reader.ReadString();
                                // IsApplication is not stored in the file. It is rebuilt from the
                                // extension, ignoring case as Windows file names do, so ".EXE" gives
                                // true.
                                if(String.Equals(System.IO.Path.GetExtension(elements[i].Path), ".exe", StringComparison.OrdinalIgnoreCase)) { elements[i].IsApplication = true; } else { elements[i].IsApplication = false; }
                            }
                        }
                        Reader.Close();
                    }else { Reader.Close(); return ERROR_VERSION; }
                }else { Reader.Close(); return ERROR_HEADER; }

            }
            else
            {
                // When there is no file, a file holding an empty list is created, in a folder made
                // first if it is missing (as on a first start): header, version and the current count.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(DataFilePath));
                System.IO.BinaryWriter Writer = new System.IO.BinaryWriter(System.IO.File.Open(DataFilePath, System.IO.FileMode.OpenOrCreate));
                Writer.Write(FileHeader);
                Writer.Write(Version);
                Writer.Write(ElementsCount);
                Writer.Close();
            }
            // Also reached after creating a new file, so 1 means the list is ready, whether read
            // or empty.
            return 1;
        }
        #region ListBoxSupport

        /// <summary>
        /// Puts both children in the Grid's single cell. The icon sits at its native size
        /// (Stretch.None) in a 40x40 box on the left, and the text starts 56 pixels in, clear of
        /// the icon and centred vertically.
        /// </summary>
        public static object ListBoxContent(string text, System.Windows.Media.ImageSource icon)
        {
            System.Windows.Controls.Grid Cont = new System.Windows.Controls.Grid();
            Cont.Height = 40;
            Cont.ShowGridLines = true;
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Stretch = System.Windows.Media.Stretch.None;
            image.Width = 40;
            image.Height = 40;
            image.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            image.Source = icon;
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Cont.Children.Add(image);
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Text = text;
            textBlock.Margin = new System.Windows.Thickness(56, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Cont.Children.Add(textBlock);
            return Cont;
        }
        private const uint FILE_ATTRIBUTE_NORMAL = 128;
        private const uint SHGFI_USEFILEATTRIBUTES = 16;
        private const uint SHGFI_ICON = 256;
        private const uint SHGFI_LARGEICON = 0;
        private const uint SHGFI_PIDL = 8;

        /// <summary>
        /// Получает иконку файла.
        /// </summary>
        /// <param name="path">Путь до файла.</param>
        public static System.Windows.Media.ImageSource GetFileIcon(string path)
        {
            NativeMethods.SHFILEINFO FileInfo = new NativeMethods.SHFILEINFO();
            // SHGFI_ICON asks for an icon handle in hIcon. SHGFI_USEFILEATTRIBUTES makes the shell
            // pick it from the path's name and FILE_ATTRIBUTE_NORMAL without opening the file, so
            // the icon follows the extension.
            uint format = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES;

            NativeMethods.SHGetFileInfo(path, FILE_ATTRIBUTE_NORMAL, ref FileInfo, System.Runtime.InteropServices.Marshal.SizeOf(FileInfo), format);

            System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(FileInfo.hIcon);
            // Copies the whole icon rectangle, from (0,0) to its width and height, into a WPF
            // BitmapSource.
            var res =  System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, new System.Windows.Int32Rect(0,0,icon.Width,icon.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            // The BitmapSource holds its own copy, so the shell's icon handle is destroyed here.
            NativeMethods.DestroyIcon(FileInfo.hIcon);
            return res;
        }


        

        #endregion


        /// <summary>
        /// Adds one item for each slot in [0, ElementsCount) whose Path is set. Each item shows the
        /// full path as its tooltip and gets the application or file menu by IsApplication; every
        /// item shares the one double-click handler.
        /// </summary>
        public static void AllToListBox(Element[] elements, System.Windows.Controls.ListBox listBox, System.Windows.Controls.ContextMenu fileContextMenu, System.Windows.Controls.ContextMenu appContextMenu, System.Windows.Input.MouseButtonEventHandler onDClick)
        {
            for (int i = 0; i != ElementsCount; i++)
            {
                if (elements[i].Path != null)
                {
                    System.Windows.Controls.ListBoxItem item = new System.Windows.Controls.ListBoxItem();
                    item.Content = ListBoxContent(elements[i].Description, GetFileIcon(elements[i].Path));
                    item.ToolTip = elements[i].Path;
                    if (!elements[i].IsApplication) { item.ContextMenu = fileContextMenu; }
                    else
                    {
                        item.ContextMenu = appContextMenu;
                    }
                    item.MouseDoubleClick += onDClick;
                    listBox.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Writes the file from the array before clearing and refilling the list, so the list box
        /// shows what was just saved.
        /// </summary>
        public static void Reload(Element[] elements, System.Windows.Controls.ListBox listBox, System.Windows.Controls.ContextMenu fileContextMenu, System.Windows.Controls.ContextMenu appContextMenu, System.Windows.Input.MouseButtonEventHandler onDClick)
        {
            RewriteDataFile(elements);
            listBox.Items.Clear();
            AllToListBox(elements,listBox, fileContextMenu,appContextMenu, onDClick);
        }
        
        /// <summary>
        /// Fills slot ElementsCount, so the array needs a free slot past the count.
        /// C:\Tools\app.exe gives Description "app.exe" and IsApplication true.
        /// </summary>
        public static void AddNewElement(Element[] elements, string path, System.Windows.Controls.ListBox listBox, System.Windows.Controls.ContextMenu fileContextMenu, System.Windows.Controls.ContextMenu appContextMenu, System.Windows.Input.MouseButtonEventHandler onDClick)
        {
            elements[ElementsCount].Path = path;
            elements[ElementsCount].Description = System.IO.Path.GetFileName(path);
            if(String.Equals(System.IO.Path.GetExtension(elements[ElementsCount].Path), ".exe", StringComparison.OrdinalIgnoreCase)) { elements[ElementsCount].IsApplication = true; } else { elements[ElementsCount].IsApplication = false; }
            System.Windows.Controls.ListBoxItem item = new System.Windows.Controls.ListBoxItem();
            item.Content = ListBoxContent(elements[ElementsCount].Description, GetFileIcon(elements[ElementsCount].Path));
            item.ToolTip = elements[ElementsCount].Path;
            if (!elements[ElementsCount].IsApplication) { item.ContextMenu = fileContextMenu; }
            else
            {
                item.ContextMenu = appContextMenu;
            }
            item.MouseDoubleClick += onDClick;
            listBox.Items.Add(item);
            // Incremented before the write, so the file gets the new count, and ElementsCount - 1
            // below points to the new slot.
            ElementsCount++;
            System.IO.FileInfo file = new System.IO.FileInfo(DataFilePath);
            System.IO.BinaryWriter Writer = new System.IO.BinaryWriter(System.IO.File.Open(DataFilePath, System.IO.FileMode.OpenOrCreate));
            if (!file.Exists)
            {
                Writer.Write(FileHeader);
                Writer.Write(Version);
                Writer.Write(0);
            }
            // Skips the header and version (8 bytes) to overwrite the count in place.
            Writer.Seek(sizeof(Int32) * 2, System.IO.SeekOrigin.Begin);
            Writer.Write(ElementsCount);
            // Seeks to the length FileInfo reported, the end of the old data, so the new pair
            // follows the last one. For example, in a 12-byte file with an empty list, bytes 8 to
            // 11 become 1 and the two strings start at byte 12.
            Writer.Seek(Convert.ToInt32(file.Length), System.IO.SeekOrigin.Begin);
            Writer.Write(elements[ElementsCount - 1].Description);
            Writer.Write(elements[ElementsCount-1].Path);
            Writer.Close();
        }

        /// <summary>
        /// Deletes the file and writes it again from the array. This needs the Zapusk folder to
        /// exist already, as LoadElements creates it.
        /// </summary>
        public static void RewriteDataFile(Element[] elements)
        {
            new System.IO.FileInfo(DataFilePath).Delete();
            System.IO.BinaryWriter Writer = new System.IO.BinaryWriter(System.IO.File.Open(DataFilePath, System.IO.FileMode.OpenOrCreate));
            Writer.Write(FileHeader);
            Writer.Write(Version);
            Writer.Write(ElementsCount);
            // Runs to one slot past the count and writes only slots with a Path. Example: with 3
            // entries, RemoveElement(1) moves slot 2 into slot 1, nulls slot 2 and sets the count
            // to 2; this loop visits slots 0 to 2, skips slot 2 and writes 2 pairs, matching the
            // stored count.
            for (int i = 0; i != ElementsCount+1; i++)
            {
                if (elements[i].Path != null)
                {
                    Writer.Write(elements[i].Description);
                    Writer.Write(elements[i].Path);
                }
            }
            Writer.Close();
        }

        public static void OpenFile(string path, bool asAdministrator)
        {
            if (asAdministrator)
            {
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
                // True only when the current token holds the Administrators role. In that case the
                // path starts normally with no elevation request.
                if (principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                {
                    OpenFile(path, false);
                }
                else
                {
                    System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                    procInfo.FileName = path;
                    procInfo.UseShellExecute = true;
                    // With UseShellExecute, the "runas" verb asks Windows to start the target
                    // elevated.
                    procInfo.Verb = "runas";
                    System.Diagnostics.Process.Start(procInfo);
                }
            }else
            { 
                System.Diagnostics.Process.Start(path);
            }
        }

        public static void RemoveElement(int index, Element[] elements, System.Windows.Controls.ListBox listBox, System.Windows.Controls.ContextMenu fileContextMenu, System.Windows.Controls.ContextMenu appContextMenu, System.Windows.Input.MouseButtonEventHandler onDClick)
        {
            // Shifts every later slot down by one, overwriting the removed entry; index must be
            // below ElementsCount.
            for (int i = index; i < ElementsCount - 1; i++)
            {
                elements[i] = elements[i + 1];
            }
            // The old last slot now duplicates its neighbour. Clearing its Path makes
            // RewriteDataFile and AllToListBox skip it.
            elements[ElementsCount - 1].Path = null;
            ElementsCount--;
            Reload(elements, listBox, fileContextMenu, appContextMenu, onDClick);
        }
    }
}
