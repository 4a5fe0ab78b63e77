/*
 * Shows a document image in a window, lets the user drag or type a rectangular region on it, and
 * runs OCR on that region through the native CrOCR engine so the recognized text is previewed
 * live. Loading creates the engine objects, renders the current page into imDoc and seeds the
 * region, options and languages from the shared OCRConfigConstruct. Mouse handlers and the four
 * coordinate text boxes both feed the Frame rectangle, which is kept in image pixel coordinates
 * and mapped to screen coordinates for the rFrame overlay. Confirming writes the region and
 * options back into the construct and raises RegionHandler followed by RegionCancel; closing
 * releases the native objects in reverse order of creation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NSOCR_NameSpace;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using AutoMate.Plugins.OCR.Constructs;
using AutoMate.Plugins.OCR.Utilities;
using AutoMate.Plugins.Types;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using Color = System.Windows.Media.Color;
using UserControl = System.Windows.Controls.UserControl;

namespace AutoMate.Plugins.OCR.UI.Controls
{
    /// <summary>
    /// Interaction logic for PickRegion.xaml
    /// </summary>
    public partial class PickRegion : Window
    {
        /// <summary>
        /// Topic id passed to the property pane's browser help from both F1 and the Help button.
        /// </summary>
        private const int HELP_ID_REGION = 1006915;
        /// <summary>
        /// Block type value given to Blk_SetType when the ICR check box is ticked.
        /// </summary>
        private const int BLK_TYPE_ICR = 2;
        /// <summary>
        /// Flag passed to Img_GetImgText when Exact Copy is ticked, in both the size query and the
        /// text fetch.
        /// </summary>
        private const int TXTEXP_EXACT_COPY = 1;

        /// <summary>
        /// Shared options object: read on load, updated directly by the ICR and Invert check boxes,
        /// and fully written back in RegionData.
        /// </summary>
        private readonly OCRConfigConstruct _configConstruct;
        private readonly ActivityPropertyPane _activityPropertyPane;
        /// <summary>
        /// Native handles for configuration, OCR and image objects; zero means the object was not
        /// created, which fmMain_Closed checks before destroying.
        /// </summary>
        int CfgObj = 0;
        int OcrObj = 0;
        int ImgObj = 0;
        /// <summary>
        /// Mouse position at drag start in imDoc control coordinates, not image pixels.
        /// </summary>
        double startX = 0;
        double startY = 0;
        /// <summary>
        /// True while a left-button drag is in progress; set on mouse down and cleared on mouse up
        /// or when a move arrives without the button pressed.
        /// </summary>
        bool Dwn = false;
        /// <summary>
        /// Selected region in image pixel coordinates; rFrame is its scaled on-screen copy and
        /// DoOCR recognizes only this area.
        /// </summary>
        Rect Frame;
        /// <summary>
        /// Bitmap of the currently displayed page, rebuilt by LoadImage and UpdatePage.
        /// </summary>
        BitmapSource bmp1;
        
        private string filePath = string.Empty;

        public event PickRegionHandler RegionHandler;
        public event PickRegionCancel RegionCancel;
        /// <summary>
        /// Only stores its arguments; the image is not loaded and no engine object exists until the
        /// Loaded event fires.
        /// </summary>
        public PickRegion(string fileName, OCRConfigConstruct ocrConfigConstruct, ActivityPropertyPane activityPropertyPane)
        {
            InitializeComponent();
            filePath = fileName;
            _configConstruct = ocrConfigConstruct;
            _activityPropertyPane = activityPropertyPane;
        }

        /// <summary>
        /// Shows the failing API name and its return code in hexadecimal, e.g. Img_OCR #7000000A.
        /// </summary>
        void ShowError(string api, int err)
        {
            MessageBox.Show(string.Format("{0} #{1:X}", api, err));
        }

        private void fmMain_Loaded(object sender, RoutedEventArgs e)
        {
            // Objects are created in dependency order: the OCR object needs the config handle and
            // the image object needs the OCR handle.
            CrOCR.Engine_Initialize();

            CrOCR.Cfg_Create(ref CfgObj);
            CrOCR.Ocr_Create(CfgObj, ref OcrObj);
            CrOCR.Img_Create(OcrObj, ref ImgObj);

            // set default values for options
            CrOCR.Cfg_LoadOptions(CfgObj, "Config.dat");

            // Kept disabled until LoadImage succeeds and enables it.
            bkRecognize.IsEnabled = false;


            rFrame.Height = 0;
            txtImageScale.Text = _configConstruct.Scale.ToString();
            chbUseICR.IsChecked = _configConstruct.UseICR;
            chbInvert.IsChecked = _configConstruct.InvertImage;
            chbExactCopy.IsChecked = _configConstruct.ExactCopy;

            // Load legacy language pack
            var legacyLanguages = LanguagesUtility.GetLegacyLanguages();

            // Marks a legacy language selected only when its ItemValue string matches one stored
            // in the construct exactly.
            foreach (var item in legacyLanguages)
            {
                // Selected languages
                if (_configConstruct.Languages
                    .Any(l => l == item.ItemValue.ToString()))
                    item.IsSelected = true;
            }

            cmbLanguages.ItemsSource = legacyLanguages;

            LoadImage();

            // Handlers are detached while all four boxes are filled so region_TextChanged, which
            // clamps values and runs OCR, does not fire on each partly seeded value; UpdateFrame
            // then builds Frame from the complete set.
            SetTextHandlers(false);
            txtTop.Text = _configConstruct.Top.ToString();
            txtLeft.Text = _configConstruct.Left.ToString();
            txtWidth.Text = _configConstruct.Width.ToString();
            txtHeight.Text = _configConstruct.Height.ToString();
            SetTextHandlers(true);
            UpdateFrame();
            UpdateRectangle();

            // Runs a first recognition of the stored region so the preview text is filled on open.
            DoOCR();            
        }
        /// <summary>
        /// Releases native objects in reverse order of creation, skipping any handle still zero,
        /// then shuts the engine down.
        /// </summary>
        private void fmMain_Closed(object sender, EventArgs e)
        {
            if (ImgObj != 0)
                CrOCR.Img_Destroy(ImgObj);

            if (OcrObj != 0)
                CrOCR.Ocr_Destroy(OcrObj);

            if (CfgObj != 0)
                CrOCR.Cfg_Destroy(CfgObj);

            CrOCR.Engine_Uninitialize();
        }
        /// <summary>
        /// Treats the image as loaded only when the engine reports a positive width and height.
        /// </summary>
        public bool IsImgLoaded()
        {
            int nWidth, nHeight;
            CrOCR.Img_GetSize(ImgObj, out nWidth, out nHeight);
            return (nWidth > 0 && nHeight > 0);
        }

        /// <summary>
        /// Returns the fit-to-control scale: the smaller of the width and height ratios, clamped to
        /// 0.1..1.0. For a 2000x1000 image in an 800x600 control the ratios are 0.4 and 0.6, so 0.4
        /// is returned; a 400x300 image gives 2.0 and 2.0, clamped to 1.0.
        /// </summary>
        public float GetCurDocScale()
        {
            int iWidth, iHeight;

            if (!IsImgLoaded())
                return 1.0f;

            int nWidth = ((int)imDoc.ActualWidth);
            int nHeight = ((int)imDoc.ActualHeight);
            CrOCR.Img_GetSize(ImgObj, out iWidth, out iHeight);
            float fContainerRatio = (float)nWidth / (float)iWidth;
            float fContainerRatio2 = (float)nHeight / (float)iHeight;
            float fScale;
            if (fContainerRatio > fContainerRatio2)
                fScale = fContainerRatio2;
            else
                fScale = fContainerRatio;

            if (fScale > 1.0f)
                fScale = 1.0f;
            if (fScale < 0.1f)
                fScale = 0.1f;

            return fScale;
        }


        private void fmMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        /// <summary>
        /// Starts a new selection at the click point, converted from control to image pixels.
        /// Clicking at X=200 in an 800-wide control over a 2000-wide image gives Frame.X = 200 /
        /// 800 * 2000 = 500.
        /// </summary>
        private void imDoc_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsImgLoaded())
                return;
            int iWidth, iHeight;
            CrOCR.Img_GetSize(ImgObj, out iWidth, out iHeight);

            Point curMouseDownPoint = e.GetPosition(imDoc);
            Dwn = true;
            
            //Restrict user drawing outside of the image 
            Frame.X = curMouseDownPoint.X / (float)imDoc.ActualWidth * iWidth;
            Frame.Y = curMouseDownPoint.Y / (float)imDoc.ActualHeight * iHeight;


            if (Frame.Y < 0)
                Frame.Y = 0;
            if (Frame.Y > iHeight)
                Frame.Y = iHeight;

            // The size starts at zero and grows in imDoc_MouseMove; the boxes are updated with
            // handlers detached so no OCR runs mid-drag.
            Frame.Width = 0;
            Frame.Height = 0;
            SetTextHandlers(false);

            txtLeft.Text = ((int)(Frame.X)).ToString();
            txtTop.Text = ((int)(Frame.Y)).ToString();
            txtWidth.Text = ((int)(Frame.Width)).ToString();
            txtHeight.Text = ((int)(Frame.Height)).ToString();
            SetTextHandlers(true);
            
            startX = curMouseDownPoint.X;
            startY = curMouseDownPoint.Y;
            UpdateRectangle();

        }

        /// <summary>
        /// Grows the selection from the fixed top-left corner toward the cursor in image pixels.
        /// </summary>
        private void imDoc_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Dwn)
                return;
            //Cancel left mouse button drag when the left mouse button is released outside of the image area 
            if (!(e.LeftButton == MouseButtonState.Pressed))
            {
                Dwn = false;
            }
            else
            {
                if (!IsImgLoaded())
                    return;
                int iWidth, iHeight;
                CrOCR.Img_GetSize(ImgObj, out iWidth, out iHeight);
                Point curMouseDownPoint = e.GetPosition(imDoc);


                // Math.Max keeps width and height at least 1, so dragging left of or above the
                // start point yields a 1-pixel side instead of a negative size.
                Frame.Width = Math.Max(curMouseDownPoint.X / (float)imDoc.ActualWidth * iWidth - Frame.X, 1);
                Frame.Height = Math.Max(curMouseDownPoint.Y / (float)imDoc.ActualHeight * iHeight - Frame.Y, 1);


                SetTextHandlers(false);
                txtWidth.Text = ((int)Frame.Width).ToString();
                txtHeight.Text = ((int)Frame.Height).ToString();
                SetTextHandlers(true);
                UpdateRectangle();
            }
        }

        /// <summary>
        /// Ends the drag and recognizes the final region once, rather than on every mouse move.
        /// </summary>
        private void imDoc_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Dwn = false;
            DoOCR();
            
        }

        private void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        /// <summary>
        /// Loads filePath into the image object, runs the engine's page processing, and renders the
        /// current page into imDoc. Any return code above 0x70000000 counts as an error and stops
        /// the load before the bitmap is built.
        /// </summary>
        unsafe void LoadImage()
        {
            int ret;
            // The inversion option is set before loading so the loaded image reflects the current
            // Invert check box.
            CrOCR.Cfg_SetOption(CfgObj, 0, "ImgAlizer/Inversion", (chbInvert.IsChecked==true)?"1":"0");
            ret = CrOCR.Img_LoadFile(ImgObj, filePath);
            if (ret > 0x70000000)
            {
                // This one return code leads to offering a Ghostscript download page instead of
                // the generic error box; the load stops either way.
                if (ret == 0x70000011)
                {
                    if (MessageBox.Show(AutoMate.Resources.Plugins.OCR.R.InfoDownloadGhostScript, "", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                        return;
                
                    OpenUrl("https://www.ghostscript.com/download/gsdnld.html");
                }
                else
                    ShowError("Img_LoadFile", ret);

                return;
            }
            ret = CrOCR.Img_OCR(ImgObj, 0, 127, 0);
            if (ret > 0x70000000)
            {
                ShowError("Img_OCR", ret);
                return;
            }
            int nPages = CrOCR.Img_GetPageCount(ImgObj);
            // A single-page file always forces PageNo to 1 so a stale stored page number is not
            // shown; the page controls are made visible only for more than one page.
            if (nPages == 1)
            {
                _configConstruct.PageNo = 1;
            }
            edPage.Text = _configConstruct.PageNo.ToString();
            lbPages.Content = nPages.ToString();
            if (nPages > 1)
            {
                gridPages.Visibility = Visibility.Visible;
                
            }
            int nBitCnt, nWidth, nHeight, nBmpDataSize, nBlockSize;
            byte[] bitmapData;
            nWidth = 0;            
            nHeight = 0;

            // The call passing 256 is the one whose result is taken as bits per pixel; the call
            // passing 0 with a null pointer returns the buffer size in bytes.
            nBitCnt = CrOCR.Img_GetBmpData(ImgObj, IntPtr.Zero, ref nWidth, ref nHeight, 256);
            nBmpDataSize = CrOCR.Img_GetBmpData(ImgObj, IntPtr.Zero, ref nWidth, ref nHeight, 0);
            // Row stride in bytes is the total size divided by the row count, e.g. 3,000,000 bytes
            // over 1000 rows gives 3000 bytes per row.
            nBlockSize = nBmpDataSize / nHeight;
            bitmapData = new byte[nBmpDataSize];

            // The array is pinned so the native call can write into it at a fixed address; the pin
            // is released after the bitmap is built from it.
            GCHandle pinnedArray = GCHandle.Alloc(bitmapData, GCHandleType.Pinned);
            CrOCR.Img_GetBmpData(ImgObj, pinnedArray.AddrOfPinnedObject(), ref nWidth, ref nHeight, 0);

            // 8 bits per pixel is shown as grayscale; any other count is read as 24-bit BGR.
            if (nBitCnt == 8)
                bmp1 = BitmapSource.Create(nWidth, nHeight, 96, 96, PixelFormats.Gray8, null, bitmapData, nBlockSize);
            else
                bmp1 = BitmapSource.Create(nWidth, nHeight, 96, 96, PixelFormats.Bgr24, null, bitmapData, nBlockSize);

            imDoc.Source = bmp1;
            pinnedArray.Free();
            bkRecognize.IsEnabled = true;
        }        

        private void bkOpen_Click(object sender, RoutedEventArgs e)
        {
            LoadImage();
        }
        /// <summary>
        /// Pushes the language choices into the engine config, then recognizes only the Frame
        /// region and shows the text in edText. It returns early without OCR if no image is loaded
        /// or no language is selected.
        /// </summary>
        private void DoOCR()
        {
            // Update ocr api with selected languages
            foreach (MultiSelectComboBoxItem item in cmbLanguages.ItemsSource)
            {
                var itemValue = item.ItemValue.ToString();

                // Keeps the first character and lowercases the rest to form the option key, e.g.
                // ABCD becomes Abcd, giving Languages/Abcd.
                itemValue = itemValue.Replace(itemValue.Substring(1,itemValue.Length - 1), itemValue.Substring(1, itemValue.Length - 1).ToLower());

                if (item.IsSelected)
                    CrOCR.Cfg_SetOption(CfgObj, 0, $"Languages/{itemValue}", "1");
                else
                    CrOCR.Cfg_SetOption(CfgObj, 0, $"Languages/{itemValue}", "0");
            }
            
            if (!IsImgLoaded())
            {
                MessageBox.Show(AutoMate.Resources.Plugins.OCR.R.ErrorImageNotLoaded);
                return;
            }

            switch (cmbLanguages.SelectedItems.Count)
            {
                case 0:
                    MessageBox.Show(AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingLanguage);
                    break;
                default:
                    // Works on a copy so clamping to the image bounds does not change the Frame
                    // the user sees.
                    Rect copyRect = Frame;
                    int nImgWidth, nImgHeight;
                    int nBlockId = 0;
                    CrOCR.Img_GetSize(ImgObj, out nImgWidth, out nImgHeight);
                    if (copyRect.X < 0)
                        copyRect.X = 0;
                    if (copyRect.Y < 0)
                        copyRect.Y = 0;
                    if (copyRect.Width > nImgWidth)
                        copyRect.Width = nImgWidth;
                    if (copyRect.Height > nImgHeight)
                        copyRect.Height = nImgHeight;

                    
                    // All existing blocks are removed first so the single added block, the
                    // selected region, is the only area recognized.
                    CrOCR.Img_DeleteAllBlocks(ImgObj);
                    CrOCR.Img_AddBlock(ImgObj, (int)copyRect.Left, (int)copyRect.Top, (int)copyRect.Width, (int)copyRect.Height, ref nBlockId);
                    if (chbUseICR.IsChecked == true)
                    {
                        CrOCR.Blk_SetType(nBlockId, BLK_TYPE_ICR);
                    }
                    // The Recognize button is disabled during the native call and re-enabled on
                    // both the error and success paths.
                    bkRecognize.IsEnabled = false;                                       
                    int ret = CrOCR.Img_OCR(ImgObj, 128, 255, 0);
                    if (ret > 0x70000000)
                    {
                        ShowError("Ocr_OcrImg", ret);
                        bkRecognize.IsEnabled = true;
                        return;
                    }
                    bkRecognize.IsEnabled = true;
                
                    StringBuilder sbSrcText;
                    if (chbExactCopy.IsChecked == true)
                    {
                        // The first call with a null buffer and zero size returns the text length;
                        // the buffer is then sized one larger and filled by the second call.
                        int nRetSize = CrOCR.Img_GetImgText(ImgObj, null, 0, TXTEXP_EXACT_COPY);
                        sbSrcText = new StringBuilder(nRetSize + 1);
                        CrOCR.Img_GetImgText(ImgObj, sbSrcText, nRetSize + 1, TXTEXP_EXACT_COPY);
                    }
                    else
                    {
                        int nRetSize = CrOCR.Img_GetImgText(ImgObj, null, 0, 0) + 1;
                        sbSrcText = new StringBuilder(nRetSize);
                        CrOCR.Img_GetImgText(ImgObj, sbSrcText, nRetSize, 0);
                    }
                    edText.Text = sbSrcText.ToString();
                    break;
            }
            
        }

        private void bkRecognize_Click(object sender, RoutedEventArgs e)
        {
            DoOCR();
        }
        /// <summary>
        /// Switches the engine to the page typed in edPage and re-renders it the same way LoadImage
        /// does. The text is 1-based and the engine index 0-based: with 5 pages, 7 becomes index 4
        /// and the box is rewritten to 5; non-numeric text is treated as page 1.
        /// </summary>
        unsafe void UpdatePage()
        {
            if (!IsImgLoaded())
                return;

            int nPages = CrOCR.Img_GetPageCount(ImgObj);
            // Single-page or empty documents need no page switch.
            if (nPages <= 1)
                return;

            int nPage;

            if (!int.TryParse(edPage.Text, out nPage))
                nPage = 1;
            nPage--;

            if (nPage < 0)
                nPage = 0;
            if (nPage >= nPages)
                nPage = nPages - 1;
            CrOCR.Img_SetPage(ImgObj, nPage);
            edPage.Text = (nPage + 1).ToString();
            CrOCR.Img_OCR(ImgObj, 0, 127, 0);

            int nBitCnt, nWidth, nHeight, nBmpDataSize, nBlockSize;
            byte[] bitmapData;
            nWidth = 0;
            nHeight = 0;
            
            nBitCnt = CrOCR.Img_GetBmpData(ImgObj, IntPtr.Zero, ref nWidth, ref nHeight, 256);
            nBmpDataSize = CrOCR.Img_GetBmpData(ImgObj, IntPtr.Zero, ref nWidth, ref nHeight, 0);
            nBlockSize = nBmpDataSize / nHeight;
            bitmapData = new byte[nBmpDataSize];             
                
            GCHandle pinnedArray = GCHandle.Alloc(bitmapData, GCHandleType.Pinned);
            CrOCR.Img_GetBmpData(ImgObj, pinnedArray.AddrOfPinnedObject(), ref nWidth, ref nHeight, 0);

            if (nBitCnt == 8)
                bmp1 = BitmapSource.Create(nWidth, nHeight, 96, 96, PixelFormats.Gray8, null, bitmapData, nBlockSize);
            else
                bmp1 = BitmapSource.Create(nWidth, nHeight, 96, 96, PixelFormats.Bgr24, null, bitmapData, nBlockSize);

            imDoc.Source = bmp1;
            pinnedArray.Free();
            
        }
        private void bkSetPage_Click(object sender, RoutedEventArgs e)
        {
        }

        #region Buttons

        /// <summary>
        /// Lets the owner close or dismiss the window; the config is left as the check box handlers
        /// last set it.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RegionCancel?.Invoke(this);
        }
        /// <summary>
        /// Saves the selection only if the on-screen rectangle is larger than 1 pixel each way.
        /// Page and scale come from text boxes through Convert.ToInt32, and any conversion
        /// exception is shown in a message box instead of being saved.
        /// </summary>
        private void RegionData()
        {
            try
            {
                if (rFrame.Width > 1 && rFrame.Height > 1)
                {
                    _configConstruct.PageNo = Convert.ToInt32(edPage.Text);
                    _configConstruct.Left = (int)Frame.X;
                    _configConstruct.Top = (int)Frame.Y;
                    _configConstruct.Width = (int)Frame.Width;
                    _configConstruct.Height = (int)Frame.Height;
                    _configConstruct.Scale = Convert.ToInt32(txtImageScale.Text);
                    _configConstruct.ExactCopy = chbExactCopy.IsChecked.Value;                    
                    _configConstruct.Languages = cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList();
                    
                    // Both events are raised on success: RegionHandler passes the updated
                    // construct, then RegionCancel passes this window to the owner.
                    RegionHandler?.Invoke(_configConstruct);
                    RegionCancel?.Invoke(this);
                }
                else
                {
                    MessageBox.Show(AutoMate.Resources.Plugins.OCR.R.SelectRegion, Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            RegionData();
        }
        /// <summary>
        /// Forces exact-copy text output and hides the check box so the user cannot turn it off.
        /// </summary>
        public void HideExactCopy()
        {
            _configConstruct.ExactCopy = true;
            chbExactCopy.Visibility = Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// Stores the ICR choice at once and re-runs OCR so the preview reflects the new block
        /// type.
        /// </summary>
        private void UseICR_Checked(object sender, RoutedEventArgs e)
        {

            _configConstruct.UseICR = (chbUseICR.IsChecked == true);

            if (!IsImgLoaded())
                return;
            DoOCR();
        }
        /// <summary>
        /// Inversion is applied when the image is loaded, so the region is reset and the whole
        /// image reloaded before recognizing again.
        /// </summary>
        private void Invert_Checked(object sender, RoutedEventArgs e)
        {
            _configConstruct.InvertImage = (chbInvert.IsChecked == true);

            if (!IsImgLoaded())
                return;
            ResetFrame();
            LoadImage();
            DoOCR();

        }
        /// <summary>
        /// Keeps the border the same size as the rendered image and re-maps the overlay, since the
        /// rectangle's screen position depends on imDoc's actual size.
        /// </summary>
        void img_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            imageBorder.Width = e.NewSize.Width;
            imageBorder.Height = e.NewSize.Height;

            UpdateFrame();
            UpdateRectangle();
        }
        /// <summary>
        /// Sets all four coordinate boxes to 0; with handlers attached each change runs
        /// region_TextChanged.
        /// </summary>
        void ResetFrame()
        {
            txtLeft.Text=txtTop.Text=txtWidth.Text=txtHeight.Text="0";
        }
        /// <summary>
        /// Rebuilds Frame from the four boxes; if any box fails to parse, Frame keeps its previous
        /// value.
        /// </summary>
        void UpdateFrame()
        {
            try
            {
                int left = int.Parse(txtLeft.Text);
                int top = int.Parse(txtTop.Text);
                int width = int.Parse(txtWidth.Text);
                int height = int.Parse(txtHeight.Text);
                Frame = new Rect(left, top, width, height);
            }
            catch { }

        }
        /// <summary>
        /// Maps Frame from image pixels to imDoc coordinates, e.g. Left 500 in a 2000-wide image
        /// shown 800 wide is placed at 200.
        /// </summary>
        void UpdateRectangle()
        {
            int iWidth, iHeight;
            CrOCR.Img_GetSize(ImgObj, out iWidth, out iHeight);
            try
            {
                Canvas.SetLeft(rFrame, imDoc.ActualWidth * Frame.Left / iWidth);
                Canvas.SetTop(rFrame, imDoc.ActualHeight * Frame.Top / iHeight);
                rFrame.Width = imDoc.ActualWidth / iWidth * Frame.Width;
                rFrame.Height = imDoc.ActualHeight / iHeight * Frame.Height;
                
            }
            catch { }

        }
        /// <summary>
        /// Attaches or detaches region_TextChanged on all four boxes together; calls must
        /// alternate, since attaching twice would run the handler twice per change.
        /// </summary>
        void SetTextHandlers(bool enabled)
        {
            if (enabled)
            {
                txtTop.TextChanged += region_TextChanged;
                txtLeft.TextChanged += region_TextChanged;
                txtWidth.TextChanged += region_TextChanged;
                txtHeight.TextChanged += region_TextChanged;
            }
            else
            {
                txtTop.TextChanged -= region_TextChanged;
                txtLeft.TextChanged -= region_TextChanged;
                txtWidth.TextChanged -= region_TextChanged;
                txtHeight.TextChanged -= region_TextChanged;
            }
        }
        /// <summary>
        /// Clamps typed coordinates to the image, then rebuilds Frame, moves the overlay and
        /// re-runs OCR. With a 1000-pixel-high image, top 900 and height 300 exceed the bottom, so
        /// height becomes 1000 - 900 = 100.
        /// </summary>
        void region_TextChanged(object sender, TextChangedEventArgs e)
        {
            int iWidth, iHeight;
            CrOCR.Img_GetSize(ImgObj, out iWidth, out iHeight);
            try
            {
                int top = int.Parse(txtTop.Text);
                int left = int.Parse(txtLeft.Text);
                int width = int.Parse(txtWidth.Text);
                int height = int.Parse(txtHeight.Text);
                if (top > iHeight)
                    txtTop.Text = iHeight.ToString();
                if (top < 0)
                    txtTop.Text = "0";
                if (left > iWidth)
                    txtLeft.Text = iWidth.ToString();
                if (left < 0)
                    txtLeft.Text = "0";
                if (top + height > iHeight)
                    txtHeight.Text = (iHeight - top).ToString();
                if (left + width > iWidth)
                    txtWidth.Text = (iWidth - left).ToString();
                if (width < 0)
                    txtWidth.Text = "0";
                if (height < 0)
                    txtHeight.Text = "0";

            }
            catch { }
            UpdateFrame();
            UpdateRectangle();
            DoOCR();

        }

        /// <summary>
        /// A page change re-renders the chosen page and then recognizes the same region on it.
        /// </summary>
        void pageNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdatePage();
            DoOCR();
        }

        /// <summary>
        /// Steps the page down, stopping at 1; non-numeric text is ignored. The resulting text
        /// change drives the page update.
        /// </summary>
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int nPage = int.Parse(edPage.Text);
                if (nPage - 1 <= 0)
                    return;
                edPage.Text = (nPage - 1).ToString();
            }
            catch { }
        }

        /// <summary>
        /// Steps the page up, stopping at the engine's page count.
        /// </summary>
        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int nPage = int.Parse(edPage.Text);
                if (nPage + 1 > CrOCR.Img_GetPageCount(ImgObj))
                    return;
                edPage.Text = (nPage + 1).ToString();
            }
            catch { }
        }

        /// <summary>
        /// F1 is marked handled so it opens the same help topic as the Help button.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                e.Handled = true;
                _activityPropertyPane.DisplayBrowserHelp(HELP_ID_REGION);
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            _activityPropertyPane.DisplayBrowserHelp(HELP_ID_REGION);

        }

        /// <summary>
        /// Receives the construct updated by RegionData.
        /// </summary>
        public delegate void PickRegionHandler(OCRConfigConstruct construct);
        /// <summary>
        /// Receives the window that raised it, on both cancel and successful confirm.
        /// </summary>
        public delegate void PickRegionCancel(object sender);
    }
}
