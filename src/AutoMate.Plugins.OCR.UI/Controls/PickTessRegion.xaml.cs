/*
 * Shows one page of an image file and lets the user pick a rectangular region on it, either by
 * dragging over the image or by typing Left/Top/Width/Height, then runs Tesseract OCR on that
 * region and shows the text. The frame fields hold the region in image pixel coordinates.
 * UpdateRectangle scales them to the displayed image size to draw the overlay. Mouse drags, text
 * edits and page changes all write the same text boxes and frame fields, with region_TextChanged
 * detached while code writes the boxes. Image loading and OCR run as background tasks that report
 * back through the Dispatcher. OK copies every setting into the shared config construct and raises
 * RegionHandler followed by RegionCancel; Closing cancels the token source and Closed disposes it.
 */
using AutoMate.Plugins.OCR.Constructs;
using AutoMate.Plugins.OCR.Core;
using AutoMate.Plugins.OCR.ImageClient;
using AutoMate.Plugins.OCR.Utilities;
using AutoMate.Plugins.UI.WPF;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using AutoMate.Resources.Plugins.OCR;
using System.ComponentModel;
using AutoMate.Plugins.Types;
using AutoMate.Plugins.UI.WPF.Controls;
using ComboBox = AutoMate.Plugins.UI.WPF.Controls.ComboBox;
using TextBox = AutoMate.Plugins.UI.WPF.Controls.TextBox;
using Point = System.Windows.Point;

namespace AutoMate.Plugins.OCR.UI.Controls
{
    /// <summary>
    /// Interaction logic for PickTessRegion.xaml
    /// </summary>
    public partial class PickTessRegion : Window
    {
        /// <summary>
        /// Raised only by OK, with the updated construct, immediately before RegionCancel.
        /// </summary>
        public event PickRegionHandler RegionHandler;
       
        public delegate void PickRegionCancel(object sender);
        /// <summary>
        /// Raised by Cancel, after a successful OK, and when the page image fails to load.
        /// </summary>
        public event PickRegionCancel RegionCancel;

        public delegate void PickRegionHandler(OCRConfigConstruct construct);
        /// <summary>
        /// Set to true in the constructor and back to false once the loaded page is shown in imDoc.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
    DependencyProperty.Register("IsLoading", typeof(bool), typeof(PickTessRegion));

        public bool IsLoading
      {
          get { return (bool)GetValue(IsLoadingProperty); }
          set { SetValue(IsLoadingProperty, value); }
      }

        // Is left mouse button down?
        private bool mouseLeftDown = false;

        // Mouse left-down point
        private double startX = 0;
        /// <summary>
        /// Drag start in imDoc display coordinates, not image pixels; MouseMove compares the
        /// current point against it.
        /// </summary>
        private double startY = 0;

        // Frame
        private double frameLeft = 0;
        /// <summary>
        /// Region in image pixels, truncated to whole numbers when read back by UpdateFrame and
        /// scaled to display size by UpdateRectangle.
        /// </summary>
        private double frameTop = 0;
        private double frameWidth = 0;
        private double frameHeight = 0;
        /// <summary>
        /// Whole number with group separators, so 1234.6 shows as "1,235"; ParseInt uses
        /// NumberStyles.Any, which reads "1,235" back as 1235.
        /// </summary>
        private const string NUMBER_FORMAT = "N0";
        /// <summary>
        /// Checked before each background task starts, cancelled in Closing and disposed in Closed.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Shared instance that is changed in place: DoOCR writes the OCR settings into it and OK
        /// writes every field.
        /// </summary>
        private readonly OCRConfigConstruct _configConstruct;

        private readonly ActivityPropertyPane _activityPropertyPane;

        // Image and page count
        private int pageCount;
        /// <summary>
        /// Current page image with its pixel size; Image stays null until loading succeeds, which
        /// IsImgLoaded tests.
        /// </summary>
        private (BitmapSource Image, int Width, int Height) pageInfo;
        string filePath = string.Empty;
        /// <summary>
        /// Only stores the inputs and hooks the close events; loading starts from fmMain_Loaded.
        /// </summary>
        public PickTessRegion(string fileName, OCRConfigConstruct ocrConfigConstruct, ActivityPropertyPane activityPropertyPane)
        {
            InitializeComponent();
            this.IsLoading = true;
            this.filePath = fileName;
            this._configConstruct = ocrConfigConstruct;
            this._activityPropertyPane = activityPropertyPane;
            this.Closing += PickTessRegion_Closing;
            this.Closed += PickTessRegion_Closed;
            this._cancellationTokenSource = new CancellationTokenSource();
        }

        private void fmMain_Loaded(object sender, RoutedEventArgs e)
        {
            #region init controls

            rFrame.Height = 0;
            txtImageScale.Text = _configConstruct.Scale.ToString();
            chbExactCopy.IsChecked = _configConstruct.ExactCopy;

            var languages = LanguagesUtility.GetTesseractLanguages();
            foreach (var item in languages)
            {
                // Pre-selects each Tesseract language whose value appears in the construct's saved
                // list.
                if (_configConstruct.Languages.Any(l => l == item.ItemValue.ToString()))
                    item.IsSelected = true;
            }
            cmbLanguages.ItemsSource = languages;

            // The handler is detached while the saved mode is applied, so the initial selection
            // does not run Validate and DoOCR before the image exists.
            cmbPageSegMode.SelectionChanged -= cmbPageSegMode_OnSelectionChanged;
            cmbPageSegMode.SelectedValue = _configConstruct.PageSegMode;
            cmbPageSegMode.SelectionChanged += cmbPageSegMode_OnSelectionChanged;
            #endregion

            LoadImage();
        }

       
        /// <summary>
        /// Starts a new drag with a zero-size frame. Example: an image 2000 px wide shown 500 px
        /// wide, clicked at x = 100, gives frameLeft = 2000 / 500 * 100 = 400.
        /// </summary>
        private void imDoc_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Update inital position
            if (!IsImgLoaded())
                return;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                mouseLeftDown = true;
                Point pt = e.GetPosition(imDoc);
                startX = pt.X;
                startY = pt.Y;

                frameLeft = pageInfo.Width / imDoc.ActualWidth * startX;
                frameTop = pageInfo.Height / imDoc.ActualHeight * startY;
                frameWidth = 0;
                frameHeight = 0;

                // Detached so these writes do not run region_TextChanged, which would check the
                // zero width and height against their minimum of 2.
                SetTextHandlers(false);
                txtLeft.Text = frameLeft.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
                txtTop.Text = frameTop.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
                txtWidth.Text = "0";
                txtHeight.Text = "0";
                SetTextHandlers(true);
                UpdateRectangle();
            }
        }

        /// <summary>
        /// A button released outside the image leaves mouseLeftDown set, so any move without the
        /// button pressed ends the drag here.
        /// </summary>
        private void imDoc_MouseMove(object sender, MouseEventArgs e)
        {
            if (!(mouseLeftDown && e.LeftButton == MouseButtonState.Pressed))
            {
                mouseLeftDown = false;
                return;
            }
                
            // Update size
            Point pt = e.GetPosition(imDoc);

            // Whichever corner is smaller becomes left/top, so the user can drag in any direction.
            // Example at scale 4: start 100, current 60 gives frameLeft 240 and width 400 - 240 =
            // 160. Width and height are never below 1 pixel.
            if (startX > pt.X)
            {
                frameLeft = pageInfo.Width / imDoc.ActualWidth * pt.X;
                frameWidth = Math.Max((pageInfo.Width / imDoc.ActualWidth * startX - frameLeft), 1);
            }
            else
            {
                frameLeft = pageInfo.Width / imDoc.ActualWidth * startX;
                frameWidth = Math.Max(pageInfo.Width / imDoc.ActualWidth * pt.X - frameLeft, 1);
            }
            if (startY > pt.Y)
            {
                frameTop = pageInfo.Height / imDoc.ActualHeight * pt.Y;
                frameHeight = Math.Max((pageInfo.Height / imDoc.ActualHeight * startY) - frameTop, 1);
            }
            else
            {
                frameTop = pageInfo.Height / imDoc.ActualHeight * startY;
                frameHeight = Math.Max(pageInfo.Height / imDoc.ActualHeight * pt.Y - frameTop, 1);
            }

            SetTextHandlers(false);
            txtLeft.Text = frameLeft.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
            txtTop.Text = frameTop.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
            txtWidth.Text = frameWidth.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
            txtHeight.Text = frameHeight.ToString(NUMBER_FORMAT, CultureInfo.InvariantCulture);
            SetTextHandlers(true);
            UpdateRectangle();
        }

        /// <summary>
        /// Ends the drag and runs OCR on the region at once if it passes validation.
        /// </summary>
        private void imDoc_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if(mouseLeftDown)
            {
                mouseLeftDown = false;
                if (Validate())
                    DoOCR();
            }
        }

        #region Private Methods

        /// <summary>
        /// Reads the page count and the requested page on a worker thread, then updates the
        /// controls on the UI thread.
        /// </summary>
        private void LoadImage()
        {
            if (!(_cancellationTokenSource?.IsCancellationRequested ?? false))
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        this.pageCount = ImageLoader.GetPageCount(this.filePath);
                        this.pageInfo = ImageLoader.GetPageInfo(this.filePath, this._configConstruct.PageNo);
                        // A frozen BitmapSource can be used from the UI thread even though it was
                        // created on the worker thread.
                        this.pageInfo.Image?.Freeze();
                    }
                    catch (Exception ex)
                    {
                        // Errors are shown and the window is dismissed through RegionCancel;
                        // ActivityException messages are shown as they are, and anything else gets
                        // a generic message.
                        this.Dispatcher.Invoke(new Action(() => {
                            if(ex is ActivityException)
                            {
                                MessageBox.Show(ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                MessageBox.Show(R.ErrorImageNotLoaded, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            this.RegionCancel?.Invoke(this);
                        }));
                        return;
                    }

                    // The inner Invoke runs inline because this callback is already on the UI
                    // thread.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        imDoc.Source = this.pageInfo.Image;
                        imDoc.Visibility = Visibility.Visible;
                        lbPages.Content = this.pageCount.ToString();


                        // Writing edPage here raises pageNumber_TextChanged, which is attached
                        // again before this callback runs. UpdatePage returns early for a single
                        // page and otherwise reloads the clamped page.
                        if (this.pageCount == 1)
                        {
                            _configConstruct.PageNo = 1;
                            edPage.Text = "1";
                        }
                        if (this.pageCount > 1)
                        {
                           gridPages.Visibility = Visibility.Visible;
                           edPage.Text = Math.Min(_configConstruct.PageNo, this.pageCount).ToString();
                        }
                        this.IsLoading = false;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // The saved region is clamped to the page, copied into the frame and
                            // drawn; OCR runs at once only if the saved region has a positive
                            // size.
                            AutoCorrectSpecifiedRegion(_configConstruct.Left, _configConstruct.Top, _configConstruct.Width, _configConstruct.Height);
                            UpdateFrame();
                            UpdateRectangle();
                            if (_configConstruct.Width > 0 && _configConstruct.Height > 0)
                            {
                                if (this.Validate())
                                {
                                    this.DoOCR();
                                }
                            }
                        }));
                    }));
                }, _cancellationTokenSource.Token);
            }
            // The page box is filled without raising UpdatePage, which would return anyway because
            // no image is loaded yet.
            edPage.TextChanged -= this.pageNumber_TextChanged;
            edPage.Text = this._configConstruct.PageNo.ToString();
            edPage.TextChanged += this.pageNumber_TextChanged;
        }

        private bool IsImgLoaded()
        {
            return pageInfo.Image != null;
        }

        /// <summary>
        /// Copies the current OCR options into the construct even without OK, builds the pixel
        /// rectangle from the text boxes, and runs recognition on a worker thread.
        /// </summary>
        private void DoOCR()
        {
            this._configConstruct.ExactCopy = this.chbExactCopy.IsChecked.Value;
            this._configConstruct.PageSegMode = (PageSegmentationMode)((KeyValuePair<object, string>)cmbPageSegMode.SelectedItem).Key;
            this._configConstruct.Languages = cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList();

            var rect = new Rectangle()
            {
                X = ParseInt(txtLeft.Text),
                Y = ParseInt(txtTop.Text),
                Width = ParseInt(txtWidth.Text),
                Height = ParseInt(txtHeight.Text)
            };
            var page = Int32.Parse(this.edPage.Text);

            //run in background to avoid ui pausing on long processing
            if (!(_cancellationTokenSource?.IsCancellationRequested ?? false))
            {
                Task.Factory.StartNew(() =>
                {
                    // Synchronous, so the wait cursor and disabled window are in place before
                    // recognition starts.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        this.IsEnabled = false;
                    }));

                    try
                    {
                        try
                        {
                            // A new client is created and disposed for each call, and only the
                            // chosen page and rectangle are read.
                            using (var client = new OCRTessClient(_configConstruct, this.filePath, this._configConstruct.PageSegMode))
                            {
                                string text = client.GetSinglePageText(this.filePath, page, rect);
                                this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    edText.Text = text;
                                }));
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (ex is ActivityException)
                                {
                                    MessageBox.Show(ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                    MessageBox.Show(R.ErrorOcrFailed, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            }));
                        }

                    }
                    finally
                    {
                        // Runs after success or failure, so the window is always re-enabled and
                        // the cursor restored.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.IsEnabled = true;
                            Mouse.OverrideCursor = null;
                        }));
                    }
                }, _cancellationTokenSource.Token);
            }
        }

        /// <summary>
        /// Clamps the page box to 1..pageCount, so "0" or text that is not a number becomes 1 and
        /// "9" with 5 pages becomes 5. Rewriting the box raises pageNumber_TextChanged, which
        /// re-enters this method with the clamped value. The page then loads synchronously on the
        /// UI thread.
        /// </summary>
        private void UpdatePage()
        {
            if (!IsImgLoaded())
                return;

            if (this.pageCount <= 1)
                return;

            int page;
            if (!int.TryParse(edPage.Text, out page))
                page = 1;
            if (!(page > 0))
                page = 1;
            if (page > this.pageCount)
                page = this.pageCount;
            if (edPage.Text != page.ToString())
                edPage.Text = page.ToString();

            this.pageInfo = ImageLoader.GetPageInfo(this.filePath, page);
            imDoc.Source = this.pageInfo.Image;
        }

        /// <summary>
        /// Forces ExactCopy on and hides the checkbox so the user cannot change it.
        /// </summary>
        public void HideExactCopy()
        {
            this._configConstruct.ExactCopy = true;
            chbExactCopy.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reloads the frame from the text boxes; fractional values are truncated by ParseInt.
        /// </summary>
        private void UpdateFrame()
        {
            frameLeft = ParseInt(txtLeft.Text);
            frameTop = ParseInt(txtTop.Text);
            frameWidth = ParseInt(txtWidth.Text);
            frameHeight = ParseInt(txtHeight.Text);
        }

        /// <summary>
        /// Maps image pixels to display units. Example: a 2000 px page shown 500 wide gives scaleX
        /// 0.25, so frameLeft 400 is drawn at 100.
        /// </summary>
        private void UpdateRectangle()
        {
            //calculate canvas mapping
            var scaleX = imDoc.ActualWidth / pageInfo.Width;
            var scaleY = imDoc.ActualHeight / pageInfo.Height;

            //calculate shape
            var left = scaleX * this.frameLeft;
            var top = scaleY * this.frameTop;
            var width = scaleX * this.frameWidth;
            var height = scaleY * this.frameHeight;            
            
            Canvas.SetLeft(rFrame, left);
            Canvas.SetTop(rFrame, top);

            rFrame.Width = width;
            rFrame.Height = height;
        }

        /// <summary>
        /// Pulls a region back inside the page. Example on a page 1000 px wide: left 900 with width
        /// 300 becomes width 100, and left -5 becomes 0. A width of 0 is kept as is. The boxes are
        /// rewritten with handlers detached.
        /// </summary>
        private void AutoCorrectSpecifiedRegion(int left, int top, int width, int height)
        {
            SetTextHandlers(false);

            if (left < 0 || left >= pageInfo.Width)
                left = 0;
            if (top < 0 || top >= pageInfo.Height)
                top = 0;

            if (width < 0 || left + width > pageInfo.Width)
                width = pageInfo.Width - left;
            if (height < 0 || top + height > pageInfo.Height)
                height = pageInfo.Height - top;

            txtLeft.Text = left.ToString();
            txtTop.Text = top.ToString();
            txtWidth.Text = width.ToString();
            txtHeight.Text = height.ToString();

            SetTextHandlers(true);
        }

        /// <summary>
        /// The &amp;&amp; stops at the first failing box, so only that box is reported. Left and
        /// top must be at least 0, width and height at least 2, then at least one language must be
        /// selected and the image must be loaded.
        /// </summary>
        private bool Validate()
        {
            if (!(ValidateParam(txtLeft, 0, R.ErrorOCRMissingLeft) && 
                ValidateParam(txtTop, 0, R.ErrorOCRMissingTop) &&
                ValidateParam(txtWidth, 2, R.ErrorOCRMissingWidth) &&
                ValidateParam(txtHeight, 2, R.ErrorOCRMissingHeight))
                )
                return false;
            else if (cmbLanguages.SelectedItems.Count == 0){
                MessageBox.Show(R.ErrorOCRMissingLanguage, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (!IsImgLoaded())
            {
                MessageBox.Show(R.ErrorImageNotLoaded, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }


            return true;
        }

        private bool ValidateParam(TextBox txtBox, int minValue, string errorMessage)
        {
            // Parsed as an invariant decimal with any number style, so "2.5" passes a minimum of
            // 2; the pane receives the result and the message for the box.
            return _activityPropertyPane.Validate(txtBox, !string.IsNullOrWhiteSpace(txtBox.Text) && decimal.TryParse(txtBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result) && result >= minValue, errorMessage);
        }

        /// <summary>
        /// Called in detach/attach pairs around code that writes the region boxes; an unpaired
        /// attach would subscribe the handler twice.
        /// </summary>
        private void SetTextHandlers(bool enabled)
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

        private int ParseInt(string text)
        {
            // Truncates toward zero, so "12.9" gives 12; text that is not a number gives 0.
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result) ? (int)result : 0;
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Keeps the border the same size as the image and redraws the frame, because the display
        /// scale has changed.
        /// </summary>
        private void img_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            imageBorder.Width = e.NewSize.Width;
            imageBorder.Height = e.NewSize.Height;
            UpdateRectangle();
        }

        /// <summary>
        /// Stops at the edited box if it fails validation; otherwise clamps all four values to the
        /// page and redraws, without running OCR.
        /// </summary>
        private void region_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            var txtBox = (TextBox)e.OriginalSource;

            if (txtBox == txtTop && !ValidateParam(txtTop, 0, R.ErrorOCRMissingTop))
                return;
            if (txtBox == txtLeft && !ValidateParam(txtLeft, 0, R.ErrorOCRMissingLeft))
                return;
            if (txtBox == txtWidth && !ValidateParam(txtWidth, 2, R.ErrorOCRMissingWidth))
                return;
            if (txtBox == txtHeight && !ValidateParam(txtHeight, 2, R.ErrorOCRMissingHeight))
                return;

            AutoCorrectSpecifiedRegion(ParseInt(txtLeft.Text), ParseInt(txtTop.Text), ParseInt(txtWidth.Text), ParseInt(txtHeight.Text));

            UpdateFrame();
            UpdateRectangle();
        }

        private void pageNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdatePage();
        }

        /// <summary>
        /// Goes no lower than page 1; the new text raises pageNumber_TextChanged, which loads the
        /// page. Parse errors are ignored.
        /// </summary>
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var page = int.Parse(this.edPage.Text);
                if (page - 1 <= 0)
                    return;
                this.edPage.Text = (page - 1).ToString();
            }
            catch { }
        }

        /// <summary>
        /// Goes no higher than the page count.
        /// </summary>
        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var page = Int32.Parse(this.edPage.Text);
                if (page + 1 > this.pageCount)
                    return;
                this.edPage.Text = (page + 1).ToString();
            }
            catch { }
        }

        /// <summary>
        /// Changing the segmentation mode runs OCR again when the current inputs are valid.
        /// </summary>
        private void cmbPageSegMode_OnSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (Validate())
                DoOCR();
        }

        /// <summary>
        /// The handler is detached and the button disabled only while DoOCR starts its task. DoOCR
        /// returns at once, so the finally re-enables the button while recognition may still be
        /// running, with the window itself disabled by that task.
        /// </summary>
        private void btnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            btnRefresh.Click -= btnRefresh_OnClick;
            btnRefresh.IsEnabled = false;
            try
            {
                if (Validate())
                    DoOCR();
            }
            finally
            {
                btnRefresh.Click += btnRefresh_OnClick;
                btnRefresh.IsEnabled = true;
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                e.Handled = true;
                // Same help topic as the Help button.
                _activityPropertyPane.DisplayBrowserHelp(1006914);
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            _activityPropertyPane.DisplayBrowserHelp(1006914);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            RegionCancel?.Invoke(this);
        }

        /// <summary>
        /// Copies every value into the construct, then raises RegionHandler and RegionCancel. A
        /// parse failure, such as a scale that is not a whole number, shows its message, and
        /// neither event is raised.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!Validate())
                return;

            try
            {
                this._configConstruct.Left = ParseInt(txtLeft.Text);
                this._configConstruct.Top = ParseInt(txtTop.Text);
                this._configConstruct.Width = ParseInt(txtWidth.Text);
                this._configConstruct.Height = ParseInt(txtHeight.Text);
                this._configConstruct.PageNo = Int32.Parse(this.edPage.Text);
                this._configConstruct.Scale = int.Parse(txtImageScale.Text);
                this._configConstruct.ExactCopy = this.chbExactCopy.IsChecked.Value;
                this._configConstruct.PageSegMode = (PageSegmentationMode)((KeyValuePair<object, string>)cmbPageSegMode.SelectedItem).Key;
                this._configConstruct.Languages = cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList();
                RegionHandler?.Invoke(this._configConstruct);
                RegionCancel?.Invoke(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs after Closing has cancelled the source.
        /// </summary>
        private void PickTessRegion_Closed(Object sender, EventArgs e)
        {
            //dispose the tokensource
            _cancellationTokenSource.Dispose();
        }

        /// <summary>
        /// Cancelling stops background tasks that have not started yet. The token is passed only to
        /// StartNew, so a task that is already running is not interrupted. The enabled state and
        /// cursor are restored in case OCR was in progress.
        /// </summary>
        private void PickTessRegion_Closing(object sender, CancelEventArgs e)
        {
            _cancellationTokenSource.Cancel();
            this.IsEnabled = true;
            Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
