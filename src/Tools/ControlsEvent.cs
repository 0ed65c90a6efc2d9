/*
 * Win32 and WPF helpers. It declares the P/Invoke calls and constants that let a window start a
 * native caption drag, encodes a bitmap to JPEG bytes, collapses a tree view item and its
 * generated descendants, and reports a file's encoding as detected from its byte order mark.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Tools
{
    public class ControlsEvent
    {
        /// <summary>
        /// Standard Win32 values: WM_NCLBUTTONDOWN is a left-button press in the non-client area,
        /// and HT_CAPTION marks the hit as the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        public static void TEXTBOX_ENTERED(TextBox tb, string text)
        {
        }

        public static void TEXTBOX_LEAVED(TextBox tb, string text)
        {
        }

        public static byte[] ConvertBitmapSourceToByteArray(BitmapSource image)
        {
            byte[] data;
            // The output is always JPEG at the encoder's default settings, so any alpha channel is
            // dropped.
            BitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));

            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                data = ms.ToArray();
            }

            return data;
        }

        public static void CollapseTreeviewItems(TreeView tv, TreeViewItem Item)
        {
            Item.IsExpanded = false;
            foreach (object i in Item.Items)
            {
                // ContainerFromItem returns null for items whose containers were never generated,
                // such as children of a node never expanded or virtualized rows; those items are
                // skipped.
                var tvi = Item.ItemContainerGenerator.ContainerFromItem(i);
                if (null != tvi)
                {
                    ((TreeViewItem)tvi).IsExpanded = false;
                    if (((TreeViewItem)tvi).HasItems)
                    {
                        // Recursion descends only into generated containers that have children.
                        CollapseTreeviewItems(tv, ((TreeViewItem)tvi));
                    }
                }
            }
        }

        public static Encoding GetCurrentEncoding(string FilePath)
        {
            using (StreamReader streamReader = new StreamReader(FilePath))
            {
                // 바이트 순서 표시는 처음 읽을 때 확인됨
                streamReader.Peek();
                // Without a BOM, the reader keeps its constructor default of UTF-8, so an ANSI
                // file is reported as UTF-8.
                return streamReader.CurrentEncoding;
            }
        }
    }
}
