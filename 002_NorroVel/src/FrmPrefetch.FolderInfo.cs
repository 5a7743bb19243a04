/*
 * Checks folder paths typed into FrmPrefetch text boxes, then empties or creates those folders.
 * Each failure surfaces as an exception whose message names the field, and the text box gets focus
 * before the throw. The constructors reject an empty box at once; clean and create then act on the
 * stored path.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NorroVel
{
    public partial class FrmPrefetch : Form
    {
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FrmPrefetch));
        private class folderInfo
        {
            private string lblBox;
            private TextBox txtBox;
            public string path;

            public folderInfo(FrmPrefetch win, string lblBox, TextBox txtBox)
            {
                this.txtBox = txtBox;
                this.lblBox = lblBox;
                path = txtBox.Text;
                if (String.IsNullOrEmpty(path))
                {
                    errorThrow(win, "FrmPrefetch.FieldMsg.PathRequired", "The path '{0}' is required !");
                }
            }

            /// <summary>
            /// Replaces the last segment of the typed path: a box holding C:\data\in with pathToAdd
            /// "out" gives C:\data\out, a sibling folder.
            /// </summary>
            public folderInfo(FrmPrefetch win, string lblBox, TextBox txtBox, string pathToAdd)
            {
                this.txtBox = txtBox;
                this.lblBox = lblBox;
                path = txtBox.Text;
                if (String.IsNullOrEmpty(path))
                {
                    errorThrow(win, "FrmPrefetch.FieldMsg.PathRequired", "The path '{0}' is required !");
                }
                path = Path.Combine(Path.GetDirectoryName(path), pathToAdd);
            }

            /// <summary>
            /// Always throws, so a constructor that calls it never goes on to set path. The {0} in
            /// the message is filled with the label text, not the path.
            /// </summary>
            public void errorThrow(FrmPrefetch win, string errId, string errTxt)
            {
                txtBox.Focus();
                throw new Exception(String.Format(msgTranslate(win, errId, errTxt), lblBox));
            }

            public void clean(FrmPrefetch win)
            {
                try
                {
                    dirClean(path);
                }
                catch (Exception e)
                {
                    txtBox.Focus();
                    // The message is built from the label, the box text as typed (not the combined
                    // path) and only the Message of the caught error.
                    throw new Exception(String.Format(msgTranslate(win, "FrmPrefetch.FieldMsg.PathError", "Error for the path '{0}'/'{1}' :\n{2}"), lblBox, txtBox.Text, e.Message));
                }
            }

            public void create(FrmPrefetch win)
            {
                try
                {
                    dirCreate(path);
                }
                catch (Exception e)
                {
                    txtBox.Focus();
                    throw new Exception(String.Format(msgTranslate(win, "FrmPrefetch.FieldMsg.PathError", "Error for the path '{0}'/'{1}' :\n{2}"), lblBox, txtBox.Text, e.Message));
                }
            }

            /// <summary>
            /// Uses errTxt only when the translator returns null, so an empty translation is passed
            /// through unchanged.
            /// </summary>
            protected static string msgTranslate(FrmPrefetch win, string errId, string errTxt)
            {
                string result = win._Translator.GetTranslation(errId);
                if (result == null)
                {
                    return errTxt;
                }
                else
                {
                    return result;
                }
            }

            /// <summary>
            /// Works depth first and keeps path itself. Files go first, then each subfolder is
            /// emptied by recursion, so Directory.Delete only meets empty folders. A locked file
            /// stops the walk with earlier deletions already done.
            /// </summary>
            protected static void dirClean(string path)
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    File.Delete(file);
                }
                foreach (string directory in Directory.GetDirectories(path))
                {
                    dirClean(directory);
                    Directory.Delete(directory);
                }
            }

            protected static void dirCreate(string path)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }
    }
}
