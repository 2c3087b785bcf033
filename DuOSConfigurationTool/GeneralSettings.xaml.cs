/*
 * Runs the general settings page: screen size mode plus the music, picture, video and document
 * folder paths, all stored in an XML document that the main window owns. loadValues stores that
 * document and fills the controls, replacing folder paths that no longer exist with a placeholder
 * prompt. Event handlers then change the shared MW.lowResModeValue and turn on the main window's
 * Save button. The folder pickers write chosen paths into the document straight away.
 * updateChanges, run after loadValues, writes the rest back: the joined folder name list, the
 * paths, the temporary folder, the modified flag and the resolution element.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Xml;
using System.Xml.XPath;
using System.Linq;
using System.Windows.Forms;
using UserControl = System.Windows.Controls.UserControl;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Interaction logic for GeneralSettings.xaml
    /// </summary>
    public partial class GeneralSettings : UserControl
    {
        private XmlDocument _config;
        /// <summary>
        /// Becomes true once the user picks any folder, and nothing here sets it back to false.
        /// updateChanges turns it into a "1" in the document.
        /// </summary>
        public bool isSharedFolderModify = false;
        private MainWindow MW;

        public GeneralSettings(MainWindow mainWindow)
        {
            InitializeComponent();
            MW = mainWindow;
        }

        
        public void loadValues(XmlDocument doc)
        {
            _config = doc;
            // Save starts disabled, and only later user changes turn it on.
            MW.btnSave.IsEnabled = false;
            // The placeholder text comes from the main window's resources. updateChanges compares
            // each text box with it to decide whether that path is written back.
            MainWindow.DefaultString = (string)MW.Resources["select"];
            Screen myScreen = Screen.PrimaryScreen;
            int screenWidth = myScreen.Bounds.Width;
            int screenHeight = myScreen.Bounds.Height;
            XmlNode resModeNode = doc.SelectSingleNode(MainWindow.ResolutionModeSelection);
            // A stored resolution element means manual mode. Without one, the mode is automatic
            // and lowResModeValue is 3.
            if (resModeNode != null)
            {
                ManualScreenBtn.IsChecked = true;
                FullScreenBtn.Visibility = Visibility.Visible;
                NormalScreenBtn.Visibility = Visibility.Visible;
                SmallScreenBtn.Visibility = Visibility.Visible;
                // The stored value maps as 0 to normal, 1 to small and 2 to full. int.Parse throws
                // on text that is not a number, and any other number checks no size button.
                if (int.Parse(resModeNode.InnerText) == 1)
                    SmallScreenBtn.IsChecked = true;
                else if (int.Parse(resModeNode.InnerText) == 0)
                    NormalScreenBtn.IsChecked = true;
                else if (int.Parse(resModeNode.InnerText) == 2)
                    FullScreenBtn.IsChecked = true;
            }
            else
            {
                AutoScreenBtn.IsChecked = true;
                MW.lowResModeValue = 3;
            }

            // If the longer side of the primary screen is under 800 pixels, small size is disabled
            // and normal is forced. For example, a 768x600 screen gives 768, which is below 800.
            // This runs after the stored value is applied, so it wins over it; automatic sizing
            // stays automatic.
            if (((screenWidth > screenHeight) ? screenWidth : screenHeight) < 800)
            {
                SmallScreenBtn.IsEnabled = false;
                NormalScreenBtn.IsChecked = true;
                if (resModeNode == null)
                    MW.lowResModeValue = 3;
            }

            //Music Path
            XmlNode musicpath = doc.SelectSingleNode(MainWindow.MusicFolderPath);
            // SelectSingleNode returns null when the node is missing, so each of these folder path
            // nodes must exist in the document.
            if (Directory.Exists(musicpath.InnerText))
            {
                txtMusic.Text = musicpath.InnerText;
            }
            else
            {
                txtMusic.Text = MainWindow.DefaultString;
                // The node is cleared so the stored value matches the placeholder. The folder
                // button handlers then also show the placeholder when their dialog is cancelled.
                musicpath.InnerText = "";
            }

            //Picture Path
            XmlNode picturepath = doc.SelectSingleNode(MainWindow.PictureFolderPath);
            if (Directory.Exists(picturepath.InnerText))
            {
                txtPicture.Text = picturepath.InnerText;
            }
            else
            {
                txtPicture.Text = MainWindow.DefaultString;
                picturepath.InnerText = "";
            }

            //Vedio Path
            XmlNode videopath = doc.SelectSingleNode(MainWindow.VideoFolderPath);
            if (Directory.Exists(videopath.InnerText))
            {
                txtVideo.Text = videopath.InnerText;
            }
            else
            {
                txtVideo.Text = MainWindow.DefaultString;
                videopath.InnerText = "";
            }

            //Document Path
            XmlNode documentpath = doc.SelectSingleNode(MainWindow.DocumentFolderPath);
            if (Directory.Exists(documentpath.InnerText))
            {
                txtDocument.Text = documentpath.InnerText;
            }
            else
            {
                txtDocument.Text = MainWindow.DefaultString;
                documentpath.InnerText = "";
            }
        }
        public void updateChanges()
        {
            XmlNode musicfoldername = _config.SelectSingleNode(MainWindow.MusicFoldername);
            XmlNode picturefoldername = _config.SelectSingleNode(MainWindow.PictureFoldername);
            XmlNode videofoldername = _config.SelectSingleNode(MainWindow.VideoFoldername);
            XmlNode documentfoldername = _config.SelectSingleNode(MainWindow.DocumentFolderName);

            // The list is the four folder names in a fixed order, then "tmp". For example, names
            // A, B, C and D give "A,B,C,D,tmp".
            string foldernames = musicfoldername.InnerText + "," + picturefoldername.InnerText + "," + videofoldername.InnerText
                                    + "," + documentfoldername.InnerText + ","+"tmp";

            XmlNode fnameNode = _config.SelectSingleNode(MainWindow.FolderNames);
            fnameNode.InnerText = foldernames;


            // A box still showing the placeholder leaves its node as it is, which is the cleared
            // value for a folder that was missing at load.
            if (!txtMusic.Text.Equals(MainWindow.DefaultString))
            {
                XmlNode musicpath = _config.SelectSingleNode(MainWindow.MusicFolderPath);
                musicpath.InnerText = txtMusic.Text;
            }
            if (!txtPicture.Text.Equals(MainWindow.DefaultString))
            {
                XmlNode picturepath = _config.SelectSingleNode(MainWindow.PictureFolderPath);
                picturepath.InnerText = txtPicture.Text;
            }
            if (!txtVideo.Text.Equals(MainWindow.DefaultString))
            {
                XmlNode videopath = _config.SelectSingleNode(MainWindow.VideoFolderPath);
                videopath.InnerText = txtVideo.Text;
            }
            if (!txtDocument.Text.Equals(MainWindow.DefaultString))
            {
                XmlNode documentpath = _config.SelectSingleNode(MainWindow.DocumentFolderPath);
                documentpath.InnerText = txtDocument.Text;
            }

           

            XmlNode tmp = _config.SelectSingleNode(MainWindow.TmpFolderPath);
            // The data directory text is joined directly to "Shared\tmp", so any path separator
            // must already be at its end.
            tmp.InnerText = MW.getDataDir().ToString() + "Shared\\tmp";

            
            // The flag is only ever raised to "1" here. An earlier "1" in the document is not
            // reset.
            if (isSharedFolderModify)
            {
                XmlNode sharedFolderModifyNode = _config.SelectSingleNode(MainWindow.SharedFolderModify);
                sharedFolderModifyNode.InnerText = "1";
            }

            //Resolution mode changed or not
            XmlNode resModeNode = _config.SelectSingleNode(MainWindow.ResolutionModeSelection);
            // Three cases: no element with a manual mode creates duos/resolution/selection holding
            // the mode number. An element with automatic mode (3) removes the whole resolution
            // element. Otherwise the existing selection is updated when manual is chosen.
            if (resModeNode == null && MW.lowResModeValue != 3)
            {
                XmlNode duosNode = _config.SelectSingleNode("duos");
                XmlNode resolutionNode = _config.CreateNode(XmlNodeType.Element, "resolution", null);
                XmlNode modeNode = _config.CreateNode(XmlNodeType.Element, "selection", null);
                modeNode.InnerText = MW.lowResModeValue.ToString();
                resolutionNode.AppendChild(modeNode);
                duosNode.AppendChild(resolutionNode);
                
            }
            else if (resModeNode != null && MW.lowResModeValue == 3)
            {
                XmlNode resolutionNode = _config.SelectSingleNode("duos/resolution");
                resolutionNode.ParentNode.RemoveChild(resolutionNode);
            }
            else
            {
                // When automatic is checked, this branch writes nothing. That covers the case with
                // no element and automatic mode, where resModeNode is null.
                if (AutoScreenBtn.IsChecked == false)
                    resModeNode.InnerText = MW.lowResModeValue.ToString();
            }
        }


        /// <summary>
        /// The value 3 marks automatic sizing, which updateChanges saves by removing the resolution
        /// element.
        /// </summary>
        private void autoScreenButton_Checked(object sender, RoutedEventArgs e)
        {
            MW.lowResModeValue = 3;
            FullScreenBtn.Visibility = Visibility.Hidden;
            NormalScreenBtn.Visibility = Visibility.Hidden;
            SmallScreenBtn.Visibility = Visibility.Hidden;
            // Save is turned on only when MW.intialloadingCheck is 0. This keeps checks made in
            // code while the page loads from counting as user edits.
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
        }

        private void ManualScreenBtn_Checked(object sender, RoutedEventArgs e)
        {
            // The mode comes from whichever size button is already checked. If neither small nor
            // full is checked, normal becomes both the selection and the value 0.
            if (SmallScreenBtn.IsChecked == true)
                MW.lowResModeValue = 1;
            else if (FullScreenBtn.IsChecked == true)
                MW.lowResModeValue = 2;
            else
            {
                MW.lowResModeValue = 0;
                NormalScreenBtn.IsChecked = true;
            }
            FullScreenBtn.Visibility = Visibility.Visible;
            NormalScreenBtn.Visibility = Visibility.Visible;
            SmallScreenBtn.Visibility = Visibility.Visible;
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
           
        }

        private void btnNormalScreen_Click(object sender, RoutedEventArgs e)
        {
            MW.lowResModeValue = 0;
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
        }

        private void btnSmallScreen_Click(object sender, RoutedEventArgs e)
        {
            MW.lowResModeValue = 1;
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
        }

        private void btnFullScreen_Click(object sender, RoutedEventArgs e)
        {
            MW.lowResModeValue = 2;
            if (MW.intialloadingCheck == 0)
                MW.btnSave.IsEnabled = true;
        }

        /// <summary>
        /// isSharedFolderModify is set only on OK, as in the other folder handlers, so cancelling
        /// marks nothing as modified.
        /// </summary>
        private void btnMusic_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from the dialog or the document access is caught and dropped, so a
            // failure leaves the page as it was.
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MW.btnSave.IsEnabled = true;
                    isSharedFolderModify = true;
                    txtMusic.Text = dlg.SelectedPath;
                    // The path goes into the document at once, not only at save. This lets the
                    // hover handlers and a later cancelled dialog read it back.
                    XmlNode musicPath = _config.SelectSingleNode(MainWindow.MusicFolderPath);
                    musicPath.InnerText = dlg.SelectedPath;
                }
                else
                {
                    // On cancel, the box is restored from the document, showing the placeholder
                    // when the stored path is empty.
                    XmlNode musicPath = _config.SelectSingleNode(MainWindow.MusicFolderPath);
                    if (musicPath.InnerText == "")
                    {
                        txtMusic.Text = MainWindow.DefaultString;
                    }
                    else
                    {
                        txtMusic.Text = musicPath.InnerText;
                    }
                }
                
            }
            catch
            {
            }
        }

        private void btnPictures_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MW.btnSave.IsEnabled = true;
                    isSharedFolderModify = true;
                    txtPicture.Text = dlg.SelectedPath;
                    XmlNode pictPath = _config.SelectSingleNode(MainWindow.PictureFolderPath);
                    pictPath.InnerText = dlg.SelectedPath;
                }
                else
                {
                    XmlNode pictPath = _config.SelectSingleNode(MainWindow.PictureFolderPath);
                    if (pictPath.InnerText == "")
                    {
                        txtPicture.Text = MainWindow.DefaultString;
                    }
                    else
                    {
                        txtPicture.Text = pictPath.InnerText;
                    }
                }
            }
            catch
            {
            }
        }

        private void btnVideo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MW.btnSave.IsEnabled = true;
                    isSharedFolderModify = true;
                    txtVideo.Text = dlg.SelectedPath;
                    XmlNode videoPath = _config.SelectSingleNode(MainWindow.VideoFolderPath);
                    videoPath.InnerText = dlg.SelectedPath;
                }
                else
                {
                    XmlNode videoPath = _config.SelectSingleNode(MainWindow.VideoFolderPath);
                    if (videoPath.InnerText == "")
                    {
                        txtVideo.Text = MainWindow.DefaultString;
                    }
                    else
                    {
                        txtVideo.Text = videoPath.InnerText;
                    }
                }
            }
            catch
            {
            }
        }

        private void btnDocuments_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MW.btnSave.IsEnabled = true;
                    isSharedFolderModify = true;
                    txtDocument.Text = dlg.SelectedPath;
                    XmlNode documentPath = _config.SelectSingleNode(MainWindow.DocumentFolderPath);
                    documentPath.InnerText = dlg.SelectedPath;
                }
                else
                {
                    XmlNode documentPath = _config.SelectSingleNode(MainWindow.DocumentFolderPath);
                    if (documentPath.InnerText == "")
                    {
                        txtDocument.Text = MainWindow.DefaultString;
                    }
                    else
                    {
                        txtDocument.Text = documentPath.InnerText;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On each mouse event, the box is refreshed from the stored path when that path is not
        /// empty. A path longer than 42 characters gets a tooltip and becomes focusable for
        /// scrolling. For example, a 50-character path shows a tooltip, while a 30-character one
        /// does not.
        /// </summary>
        private void Music_full_path(object sender, MouseEventArgs e)
        {
            XmlNode musicPath = _config.SelectSingleNode(MainWindow.MusicFolderPath);
            if (!string.IsNullOrEmpty(musicPath.InnerText))
            {
                txtMusic.Text = musicPath.InnerText;
            }
            if (txtMusic.Text.Length > 42)
            {
                btnEditMusic.ToolTip = txtMusic.ToolTip = txtMusic.Text;
                // Turning read-only off here lets the caret move through a long path.
                // txtSharedFolder_PreviewKeyDown still blocks typing.
                txtMusic.IsReadOnly = false;
            }
            else
            {
                btnEditMusic.ToolTip = txtMusic.ToolTip = null;
                txtMusic.IsReadOnly = true;
            }
        }

        private void Video_full_path(object sender, MouseEventArgs e)
        {
            XmlNode videoPath = _config.SelectSingleNode(MainWindow.VideoFolderPath);
            if (!string.IsNullOrEmpty(videoPath.InnerText))
            {
                txtVideo.Text = videoPath.InnerText;
            }
            if (txtVideo.Text.Length > 42)
            {
                btnEditVideo.ToolTip = txtVideo.ToolTip = txtVideo.Text;
                txtVideo.IsReadOnly = false;
            }
            else
            {
                btnEditVideo.ToolTip = txtVideo.ToolTip = null;
                txtVideo.IsReadOnly = true;
            }
        }

        private void Picture_full_path(object sender, MouseEventArgs e)
        {
            XmlNode pictPath = _config.SelectSingleNode(MainWindow.PictureFolderPath);
            if (!string.IsNullOrEmpty(pictPath.InnerText))
            {
                txtPicture.Text = pictPath.InnerText;
            }
            if (txtPicture.Text.Length > 42)
            {
                btnEditPicture.ToolTip = txtPicture.ToolTip = txtPicture.Text;
                txtPicture.IsReadOnly = false;
            }
            else
            {
                btnEditPicture.ToolTip = txtPicture.ToolTip = null;
                txtPicture.IsReadOnly = true;
            }
        }

        private void Document_full_path(object sender, MouseEventArgs e)
        {
            XmlNode documentPath = _config.SelectSingleNode(MainWindow.DocumentFolderPath);
            if (!string.IsNullOrEmpty(documentPath.InnerText))
            {
                txtDocument.Text = documentPath.InnerText;
            }
            if (txtDocument.Text.Length > 42)
            {
                btnEditDocument.ToolTip = txtDocument.ToolTip = txtDocument.Text;
                txtDocument.IsReadOnly = false;
            }
            else
            {
                btnEditDocument.ToolTip = txtDocument.ToolTip = null;
                txtDocument.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Only Left, Right, Home and End pass through, so the user can scroll a long path but
        /// never edit it.
        /// </summary>
        private void txtSharedFolder_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Home || e.Key == Key.End)
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void txtDocument_LostFocus(object sender, RoutedEventArgs e)
        {
            // Collapsing the selection to the start when focus is lost puts the caret back at the
            // beginning of the path.
            txtDocument.Select(0, 0);
        }

        private void txtMusic_LostFocus(object sender, RoutedEventArgs e)
        {
            txtMusic.Select(0, 0);
        }

        private void txtVideo_LostFocus(object sender, RoutedEventArgs e)
        {
            txtVideo.Select(0, 0);
        }

        private void txtPicture_LostFocus(object sender, RoutedEventArgs e)
        {
            txtPicture.Select(0, 0);
        }

    }

}
