/*
 * Handles several Workspace jobs: picking entities from a back buffer, copying contents to another
 * workspace, page setup, paged hidden-line printing, context-menu handlers, and a queue for
 * asynchronous work units. Picking clips a screen rectangle to the viewport, converts it to
 * viewport coordinates and reads entity indices from a pixel buffer. Printing fills a list of
 * PrintPageInfo entries that PagedPrintDocument walks, one entry per page. Each page is sized from
 * the printable area or the margin bounds, and the document resets its state after the last page.
 * StartWorkAsync runs batches of work units behind hoe and a pending-run counter; once a unit is
 * cancelled, runs already queued behind it fail before starting their units until all pending runs
 * have finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using devDept.Eyeshot.Translators;
using devDept.Geometry;

namespace devDept.Eyeshot.Control
{
    public abstract partial class Workspace : WorkspaceBase, IWorkspace, IWorkspaceInternal, ISupportWorkManager
    {
        /// <summary>
        /// Clips the selection box to the viewport, moves it into viewport coordinates and reads
        /// entity indices from the given pixel buffer. A box that still starts off the viewport or
        /// has no area yields an empty array without reading the buffer.
        /// </summary>
        protected internal virtual int[] GetVisibleEntitiesFromBackBuffer(Viewport viewport, byte[] rgbValues, int stride, int bpp, Rectangle selectionBox, bool firstOnly)
        {
            // Adjust rectangle for partial outside
            adjustSelectionRectangle(viewport, ref selectionBox);

            // Clipping compares against vp.Location in screen coordinates, so it must come before
            // this conversion. Only the location is converted; the clipped size is kept.
            selectionBox.Location = viewport.ScreenToViewport(selectionBox.Location);

            // A box that clipping left with no area ends here. For example, X = -12 with
            // PickBoxSize 10 gives width -2 at X 0.
            if (selectionBox.X < 0 || selectionBox.Y < 0 || selectionBox.Width <= 0 || selectionBox.Height <= 0) 
                return new int[0];

            // rgbValues, bpp and stride describe the captured buffer and are forwarded unchanged,
            // together with the firstOnly flag.
            return ivf.GetEntityIndicesFromBmp(selectionBox, firstOnly, rgbValues, bpp, stride);
        }

        /// <summary>
        /// Trims a box that sticks out of the viewport. Left and top overflow rebuild the size from
        /// PickBoxSize rather than the box's own size, while right and bottom overflow cut the size
        /// at the viewport edge. For example, with a viewport at X 0 and width 800, a box at X 795
        /// with width 10 has Right 805 &gt; 799 and is cut to width 5.
        /// </summary>
        private void adjustSelectionRectangle(Viewport vp, ref Rectangle selectionBox)
        {
            // Adjust rectangle for partial outside
            if (selectionBox.X < 0)
            {
                // With PickBoxSize 10 and X = -3, the width becomes 7 and X becomes 0, keeping
                // only the part inside the viewport.
                selectionBox.Width = PickBoxSize + selectionBox.X;
                selectionBox.X = 0;
            }
            // The width of the viewport and the width of the client area are not the same when the navigation panel is shown
            else if (selectionBox.Right > vp.Location.X + vp.Size.Width - 1)
                selectionBox.Width = vp.Location.X + vp.Size.Width - selectionBox.X;
            // The case when selection is partially above
            if (selectionBox.Y < 0)
            {
                // Works like the left edge: Y = -4 with PickBoxSize 10 gives height 6 starting at
                // row 0.
                selectionBox.Height = PickBoxSize + selectionBox.Y;
                selectionBox.Y = 0;
            }
            else if (selectionBox.Bottom > vp.Location.Y + vp.Size.Height - 1)
                selectionBox.Height = vp.Location.Y + vp.Size.Height - selectionBox.Y;
        }

        /// <summary>
        /// Reads one pixel colour through ivf. The coordinates are passed as given, with no
        /// viewport conversion in this method.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            return ivf.GetPixel(x, y);
        }

        /// <summary>
        /// Copy the contents of the current workspace onto another one. 
        /// </summary>
        /// <param name="destination">The workspace into which the contents of the current workspace are copied. <b>NOTE:</b> Current workspace is not emptied before copy.</param>
        /// <param name="replaceRootBlock">True to make the destination workspace root block the same as the current workspace (merge=false option), false to merge by appending the contents of current workspace to destination workspace root block.</param>
        /// <param name="keepTessellation">Will copy tessellation as is when true and recreates it when false. <b>NOTE:</b> This is useful when copying between workspaces with different tessellation tolerance.</param>
        public void CopyTo(Workspace destination, bool replaceRootBlock = true, bool keepTessellation = false)
        {
            // Labels and document are copied in separate steps. Labels go through CopyLabelsTo,
            // which may first add a viewport to the destination, and then the document is copied
            // with the merge and tessellation options.
            CopyLabelsTo(destination);
            Document.CopyTo(destination.Document, replaceRootBlock, keepTessellation);
        }

        private protected void CopyLabelsTo(Workspace destination)
        {
            // A destination whose klt is empty gets a new Viewport before any labels are added to
            // it.
            if (destination.klt.Count == 0)
                destination.klt.Add(new Viewport());

            // Each label is added as the result of its Clone call. Labels already in the
            // destination are kept, and the new ones are appended after them.
            foreach (Labels.Label label in iij().Labels)
                destination.iij().Labels.Add((Labels.Label)label.Clone());
        }

        /// <summary>
        /// Purges the <b>Document</b>.
        /// </summary>
        public void Purge()
        {
            ResetOpenBlocks(true);

            hgu.Purge();
        }

        #region Printing

        /// <summary>
        /// Backed directly by printDocument. PageSetup reassigns printDocument only to the same
        /// object it handed to the dialog, so the name survives page setup.
        /// </summary>
        [Category("Workspace - Printing")]
        [Description("Print document name. It also appears during print preview preparation.")]
        public string PrintDocumentName
        {
            get { return printDocument.DocumentName; }
            set { printDocument.DocumentName = value; }
        }
        /// <summary>
        /// Follows the designer serialization convention: the name is written out only when it
        /// differs from the empty value that ResetPrintDocumentName restores.
        /// </summary>
        private bool ShouldSerializePrintDocumentName()
        {
            return printDocument.DocumentName != "";
        }
        private void ResetPrintDocumentName()
        {
            printDocument.DocumentName = "";
        }

        /// <summary>
        /// Displays a Page Setup dialog or takes a default paper size if dialog is closed before continuing.
        /// </summary>
        /// <param name="showDialog">Whether to show the dialog.</param>
        /// <param name="allowMargins">Whether to allow margin input in the dialog.</param>
        /// <param name="defaultMargins">The default margins in hundredths of an inch. If not set, the default printer margins are used.</param>
        /// <param name="paperSize">A paper size object to use after dialog is closed. If null is specified the system default is used.</param>
        /// <param name="landscape">Whether the page is landscape (when <c>true</c>) or portrait (when <c>false</c>). If null is specified the system default (horizontal orientation) is used.</param>
        /// <returns>true if dialog was closed with OK; false if Cancel.</returns>
        public bool PageSetup(bool allowMargins = false,
                              bool showDialog = true,
                              int? defaultMargins = null,
                              PaperSize paperSize = null,
                              bool? landscape = null)
        {
            // An explicit paper size is applied before the custom-size check below, so a custom
            // size passed in here is also replaced when the dialog is shown.
            if (paperSize != null)
                printDocument.DefaultPageSettings.PaperSize = paperSize;

            // The dialog is given a standard size instead of a custom one, using the first size
            // the printer lists. If the printer lists none, the custom size stays.
            if (showDialog && printDocument.DefaultPageSettings.PaperSize.Kind == PaperKind.Custom)
            {
                PaperSize first = printDocument.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault();
                if (first != null)
                    printDocument.DefaultPageSettings.PaperSize = first;
            }

            // A null landscape leaves the current orientation as it is.
            if (landscape != null)
                printDocument.DefaultPageSettings.Landscape = (bool)landscape;

            // The dialog works on printDocument itself, not on a copy. The margins are cloned just
            // below so they can be put back if the dialog is cancelled.
            PageSetupDialog psdlg = new PageSetupDialog();
            psdlg.Document = printDocument;
            psdlg.AllowMargins = allowMargins;
            // OnPrintPage reads marginsDisabled: when it is set, pages are sized from the
            // printable area instead of the margin bounds.
            printDocument.marginsDisabled = !allowMargins;

            // Preserve the margins from DPs
            Margins exist = (Margins)psdlg.Document.DefaultPageSettings.Margins?.Clone();

            // Set the specified margins for the dialog and for DP
            if (defaultMargins != null)
                psdlg.Document.DefaultPageSettings.Margins.Left =
                psdlg.Document.DefaultPageSettings.Margins.Right =
                psdlg.Document.DefaultPageSettings.Margins.Top =
                psdlg.Document.DefaultPageSettings.Margins.Bottom = defaultMargins.Value;

            // Without a dialog the call is treated as OK, so the document assignment below still
            // runs.
            DialogResult result;
            if (showDialog)
                result = psdlg.ShowDialog();
            else
            {
                // Preserve the margins for the dialog too
                psdlg.Document.DefaultPageSettings.Margins = psdlg.Document.DefaultPageSettings.Margins;
                result = DialogResult.OK;
            }

            // Restore DP’s default margins
            if (result != DialogResult.OK)
            {
                // Cancel restores the cloned margins, which undoes both the defaultMargins
                // override and any margin edits made in the dialog. Only the margins are restored
                // here.
                psdlg.Document.DefaultPageSettings.Margins = exist;
            }
            else
            {
                // On metric systems the margins are converted from display units to tenths of a
                // millimetre after the dialog closes. Without a dialog they were not changed, so
                // they are left as they are.
                if (showDialog && RegionInfo.CurrentRegion.IsMetric)
                    psdlg.Document.DefaultPageSettings.Margins = PrinterUnitConvert.Convert(psdlg.Document.DefaultPageSettings.Margins, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);

                // Reassigns the same object the dialog was given, cast back to PagedPrintDocument.
                printDocument = (PagedPrintDocument)psdlg.Document;
            }

            // Without a dialog this is always true.
            return result == DialogResult.OK;
        }

        public void SetPrinterSettings(PrinterSettings printerSettings, bool showDialog = true)
        {
            // The showDialog flag is only recorded on the document here; this method does not act
            // on it.
            printDocument.PrinterSettings = printerSettings;
            printDocument.showPrintDialog = showDialog;
        }

        public void SetPrintController(PrintController printController)
        {
            // A null controller is ignored and the current controller is kept.
            if (printController != null)
                printDocument.PrintController = printController;
        }

        /// <summary>
        /// Builds a hidden-lines view for paper or for print preview and hands it to StartWork.
        /// shortestSide selects the Shortest type, otherwise LongestInPlane is used. Only the
        /// preview variant receives printPreviewSize.
        /// </summary>
        internal virtual void ShowHiddenLinesOnPaper(Size printPreviewSize, bool onPrintPreview, bool shortestSide)
        {
            iir();

            HiddenLinesView tempHdl;
            if (onPrintPreview)
                tempHdl = new HiddenLinesViewOnPaperPreview(new HiddenLinesViewSettingsEx(iij(), this, shortestSide ?
                                                                                                       hiddenLinesViewType.Shortest :
                                                                                                       hiddenLinesViewType.LongestInPlane), printPreviewSize);
            else
                tempHdl = new HiddenLinesViewOnPaper(new HiddenLinesViewSettingsEx(iij(), this, shortestSide ?
                                                                                             hiddenLinesViewType.Shortest :
                                                                                             hiddenLinesViewType.LongestInPlane));

            StartWork(tempHdl);

        }

        internal static void ConvertRectToMetric(PrintPageEventArgs e, ref RectangleF newRect)
        {
        }

        /// <summary>
        /// Get MarginBounds offset
        /// </summary>
        /// <param name="pntEvtArgs"><b>PrintPageEventArgs</b> of print page event</param>
        /// <param name="isPrintController"><b>True</b> if the current print controller is a preview</param>
        /// <param name="offsetX">Offset in X axis</param>
        /// <param name="offsetY">Offset in Y axis</param>
        /// <returns>Rectangle that contains edges of Print Area</returns>
        internal static Rectangle GetPrintBounds(PrintPageEventArgs pntEvtArgs,
                                                 bool isPrintController,
                                                 out int offsetX,
                                                 out int offsetY)
        {
            // Preview pages use the margin bounds as they are, with zero offsets. Real printing
            // shifts the bounds by the device offsets.
            if (isPrintController)
            {
                offsetX = 0;
                offsetY = 0;
                return pntEvtArgs.MarginBounds;
            }
            else
            {
                // For example, an offset of 25 hundredths of an inch moves margin bounds at (100,
                // 100) to (75, 75); width and height are unchanged.
                var margins = new PrintMarginContext(pntEvtArgs);
                offsetX = margins.offsetX;
                offsetY = margins.offsetY;
                return margins.printableBounds;
            }
        }

        /// <summary>
        /// Reads two device-capability values from the printer's device context and stores them,
        /// together with the margin bounds shifted back by them, in hundredths of an inch.
        /// </summary>
        private sealed class PrintMarginContext
        {
            public readonly Rectangle printableBounds;
            public readonly int offsetX;
            public readonly int offsetY;

            [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
            private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

            public PrintMarginContext(PrintPageEventArgs pntEvtArgs)
            {
                // The HDC is held only for the two reads and released before any other Graphics
                // call. GDI+ does not allow drawing on the Graphics while its HDC is taken out.
                IntPtr hdc = pntEvtArgs.Graphics.GetHdc();
                offsetX = GetDeviceCaps(hdc, 112);
                offsetY = GetDeviceCaps(hdc, 113);
                pntEvtArgs.Graphics.ReleaseHdc(hdc);

                // The device values are scaled by 100 / DPI, so 60 at 600 DPI becomes 10. The int
                // cast truncates, so 65 at 600 DPI also gives 10.
                offsetX = (int)(offsetX * 100.0 / pntEvtArgs.Graphics.DpiX);
                offsetY = (int)(offsetY * 100.0 / pntEvtArgs.Graphics.DpiY);

                printableBounds = pntEvtArgs.MarginBounds;
                printableBounds.Offset(-offsetX, -offsetY);
            }
        }

        #endregion

        #region Context menu

        private void menuItemMouse3DLockHorizon_Click(object sender, EventArgs e)
        {
            Mouse3D.Enabled = hgg.Checked;
        }

        private void mnuItemAutoCenterRot_Click(object sender, EventArgs e)
        {
            Mouse3D.AutoCenterOfRotation = hgh.Checked;
        }

        /// <summary>
        /// Both visibility handlers set a fixed mode and repaint, whichever way the check state
        /// changed.
        /// </summary>
        private void mnuItemAutoCenterRotVis_CheckedChanged(object sender, EventArgs e)
        {
            Mouse3D.CenterOfRotationVisibilityMode = centerOfRotationVisibilityType.TemporarilyVisible;
            Invalidate();
        }

        private void mnuItemAutoCenterRotVisPers_CheckedChanged(object sender, EventArgs e)
        {
            Mouse3D.CenterOfRotationVisibilityMode = centerOfRotationVisibilityType.Visible;
            Invalidate();
        }

        private void menuItemMouse3DLockHorizon_CheckedChanged(object sender, EventArgs e)
        {
            Mouse3D.LockHorizon = hgm.Checked;
        }

        /// <summary>
        /// The check states are copied from the current settings each time the menu opens, so they
        /// reflect changes made elsewhere since the last opening.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            hgf.Checked = iij().Rotate.Enabled;
            hgg.Checked = Mouse3D.Enabled;
            hgm.Checked = Mouse3D.LockHorizon;
        }

        /// <summary>
        /// Checks whether a workspace weak reference refers to this workspace.
        /// </summary>
        /// <param name="wr">Workspace weak reference.</param>
        /// <returns>True if the workspace weak reference refers to this workspace.</returns>
        private bool issueIsHLViewBeingCreatedRequest(WeakReference<IWorkspaceInternal> wr)
        {
            IWorkspaceInternal w;
            // If the target has been collected, TryGetTarget fails and the method returns false.
            // Otherwise the result is a reference comparison with this workspace.
            return wr.TryGetTarget(out w) && w == this;
        }
        #endregion

        #region Nested types

        /// <summary>
        /// Snapshot of rotation mode, rotation center and action mode, taken from a workspace and
        /// written back to it by RestoreRotationState.
        /// </summary>
        private struct RotationState
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public rotationType rotationMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public actionType actionMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public rotationCenterType rotationCenter;

            public RotationState(Workspace workspace)
            {
                rotationMode = workspace.iij().Rotate.RotationMode;
                actionMode = workspace.ActionMode;
                rotationCenter = workspace.iij().Rotate.RotationCenter;
            }

            internal void RestoreRotationState(Workspace workspace)
            {
                workspace.iij().Rotate.RotationMode = rotationMode;
                workspace.iij().Rotate.RotationCenter = rotationCenter;
                workspace.ActionMode = actionMode;
            }
        }

        /// <summary>
        /// Keeps the last moving and active flags between calls, so cursor changes and the changed
        /// flag react only to transitions.
        /// </summary>
        internal sealed class CursorSyncState
        {
            internal bool wasMoving;
            internal bool wasActive;

            internal void UpdateCursorForMoving(Workspace workspace, bool active)
            {
                // The default cursor is set only when activity starts (active now but not before)
                // while the workspace is not moving. When activity ends with an action mode set,
                // the cursor from igg() is applied. Steady states change nothing.
                if (!workspace.Moving && active && !wasActive)
                    workspace.ifl(cursorType.Default);
                else if (!active && workspace.ActionMode != actionType.None && wasActive)
                    workspace.ifl(workspace.igg());

                wasActive = active;
            }

            internal void ComputeChangedFlag(Workspace workspace, bool moving, out bool changed)
            {
                // XOR reports a transition in either direction: false then true, or true then
                // false, gives changed = true, while two equal values give false.
                changed = moving ^ wasMoving;
                wasMoving = moving;
            }
        }

        /// <summary>
        /// One page for PagedPrintDocument: the hidden-lines view to print, plus the paper size and
        /// orientation to request for that page.
        /// </summary>
        internal sealed class PrintPageInfo
        {
            public HiddenLinesViewOnPaper hiddenLinesView;
            public PaperSize paperSize;
            public bool landscape;
            public RectangleF printRect;

            public PrintPageInfo(HiddenLinesViewOnPaper hv, Workspace w)
            {
                hiddenLinesView = hv;

                // Sheet paper is used only for a Drawing workspace with useSheetPaper set.
                // Otherwise the document's default page settings are captured at construction
                // time.
                if (w is Drawing d && w.printDocument.useSheetPaper)
                    ConvertDrawingToPaperSize(d.ActiveSheet);
                else
                {
                    paperSize = w.printDocument.DefaultPageSettings.PaperSize;
                    landscape = w.printDocument.DefaultPageSettings.Landscape;
                }
            }

            /// <summary>
            /// Picks the paper size listed by a default PrinterSettings that best fits the sheet.
            /// An exact match within 0.01 inch, in either orientation, stops the search; otherwise
            /// the size whose area is closest to the sheet's wins. If no sizes are listed,
            /// paperSize stays null.
            /// </summary>
            private void ConvertDrawingToPaperSize(Sheet sheet)
            {
                PrinterSettings ps = new PrinterSettings();

                // Sheet sizes are brought to inches, as PaperSize values in hundredths of an inch are
                // divided by 100 below and compared to these figures directly.
                double width = sheet.Width * Utility.GetLinearUnitsConversionFactor(sheet.Units, linearUnitsType.Millimeters) / 25.4;
                // An A4 sheet of 210 x 297 mm gives about 8.27 x 11.69 inches.
                double height = sheet.Height * Utility.GetLinearUnitsConversionFactor(sheet.Units, linearUnitsType.Millimeters) / 25.4;
                double widthSize, heightSize;
                double areaSheet = width * height;
                double minDiffArea = double.MaxValue;
                double areaPaper, diffArea;


                // Find PaperSize that suit closely our drawing sizes
                foreach (PaperSize ps2 in ps.PaperSizes)
                {
                    // PaperSize dimensions are in hundredths of an inch, so 827 x 1169 becomes
                    // 8.27 x 11.69.
                    widthSize = ps2.Width / 100.0;
                    heightSize = ps2.Height / 100.0;

                    // Sheet and paper agree in the same orientation, so the page is portrait and
                    // this first match ends the loop.
                    if (Math.Abs(widthSize - width) < 1e-2 &&
                        Math.Abs(heightSize - height) < 1e-2)
                    {
                        landscape = false;
                        paperSize = ps2;
                        break;
                    }
                    // The sheet's dimensions match the paper's swapped, so the page is printed
                    // landscape on this paper.
                    if (Math.Abs(widthSize - height) < 1e-2 &&
                        Math.Abs(heightSize - width) < 1e-2)
                    {
                        landscape = true;
                        paperSize = ps2;
                        break;
                    }

                    // Fallback by closest area. Only a strictly smaller difference replaces the
                    // current best, so on a tie the earlier paper size in the list is kept.
                    areaPaper = widthSize * heightSize;
                    diffArea = Math.Abs(areaPaper - areaSheet);
                    if (diffArea < minDiffArea)
                    {
                        minDiffArea = diffArea;
                        paperSize = ps2;
                        // Orientation follows the sheet's shape. For example, portrait paper
                        // (width < height) with a sheet wider than tall is printed landscape.
                        landscape = widthSize < heightSize ?
                                    width > height :
                                    width < height;
                    }
                }
            }
        }

        #region PrintDocumentEx

        /// <summary>
        /// Printer Settings to do the Printing
        /// </summary>
        internal sealed class PagedPrintDocument : PrintDocument
        {
            /// <summary>
            /// Set by PageSetup. When true, the page rectangle comes from the printable area rather
            /// than the margin bounds.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool marginsDisabled;
            /// <summary>
            /// When true, ResetPrintState keeps pageList after a job ends. Dispose clears this
            /// flag, so disposal empties the list regardless.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool keepPages;
            // This just indexes into the page list and keeps track of the current page
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int currentPageIndex;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool useSheetPaper;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool showPrintDialog = true;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public List<PrintPageInfo> pageList = new List<PrintPageInfo>();
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool firstPage = true;

            /// <summary>
            /// Indexes pageList directly, so currentPageIndex must be below pageList.Count; an
            /// empty list makes the indexer throw ArgumentOutOfRangeException.
            /// </summary>
            public PrintPageInfo CurrentPageInfo()
            {
                return pageList[currentPageIndex];
            }

            /// <summary>
            /// Each page requests its own paper size and orientation. They are also written to
            /// DefaultPageSettings, which OnPrintPage then reads for the printable area and the
            /// landscape check.
            /// </summary>
            protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
            {
                base.OnQueryPageSettings(e);
                PrintPageInfo pi = CurrentPageInfo();
                e.PageSettings.PaperSize = DefaultPageSettings.PaperSize = pi.paperSize;
                e.PageSettings.Landscape = DefaultPageSettings.Landscape = pi.landscape;
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                // An index past the end of the list prints nothing and ends the job.
                if (currentPageIndex < pageList.Count)
                {

                    PrintPageInfo pi = CurrentPageInfo();
                    // Create paper as Rectangle for clearity
                    Rectangle papersize = Workspace.GetPrintBounds(e, PrintController.IsPreview, out int offsetX, out int offsetY);
                    RectangleF prectangle;
                    // A printable area with positive size takes priority and the margin bounds are
                    // the fallback. If both are empty, the page cannot be sized and an exception
                    // is thrown.
                    if (DefaultPageSettings.PrintableArea.Width > 0 && DefaultPageSettings.PrintableArea.Height > 0)
                    {
                        if (marginsDisabled)
                        {
                            // The printable area is shifted by the same offsets GetPrintBounds
                            // applied to the margin bounds; in preview those offsets are zero.
                            RectangleF rect = DefaultPageSettings.PrintableArea;
                            rect.Offset(-offsetX, -offsetY);
                            // For landscape pages the printable area's width and height are
                            // swapped, so 800 x 1050 becomes 1050 x 800 while the origin is kept.
                            if (DefaultPageSettings.Landscape)
                                prectangle = new RectangleF(rect.X, rect.Y, rect.Height, rect.Width);
                            else
                                prectangle = rect;
                        }
                        else
                        {
                            prectangle = papersize;
                            if (RegionInfo.CurrentRegion.IsMetric)
                                Workspace.ConvertRectToMetric(e, ref prectangle);
                        }
                    }
                    else if (e.MarginBounds.Width > 0 && e.MarginBounds.Height > 0)
                    {
                        prectangle = papersize;
                        if (RegionInfo.CurrentRegion.IsMetric)
                            Workspace.ConvertRectToMetric(e, ref prectangle);
                    }
                    else
                        throw new EyeshotException(@"size = 0, 0 exception will occur!");

                    // Set Edges of view
                    pi.hiddenLinesView.PrintRect = new RectangleF(prectangle.Left,
                                                                  prectangle.Top,
                                                                  prectangle.Width,
                                                                  prectangle.Height);

                    HiddenLinesViewSettingsEx s = (HiddenLinesViewSettingsEx)pi.hiddenLinesView.HdlViewSettings;

                    // Every pen in the view settings gets round caps before printing: edge,
                    // silhouette and wire pens, both visible and hidden.
                    s.PenEdge.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    s.PenSilhouette.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    s.PenWire.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    s.PenHiddenEdge.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    s.PenHiddenSilhouette.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    s.PenHiddenWire.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);

                    pi.hiddenLinesView.Print(e);

                    // The index advances only after a page has been printed. With three entries,
                    // pages print at indices 0, 1 and 2, and the third sets HasMorePages to false.
                    currentPageIndex++;
                    e.HasMorePages = currentPageIndex < pageList.Count;
                }
                else
                    e.HasMorePages = false;

                // The state is reset when the job ends, including the index-past-end case, so the
                // next job starts again at page 0.
                if (!e.HasMorePages)
                    ResetPrintState();
            }

            /// <summary>
            /// Clears the pages unless keepPages is set, and always returns the index, sheet-paper
            /// flag and firstPage to their start values.
            /// </summary>
            public void ResetPrintState()
            {
                if (!keepPages)
                    pageList.Clear();
                useSheetPaper = false;
                currentPageIndex = 0;
                firstPage = true;
            }

            protected override void Dispose(bool disposing)
            {
                // keepPages is cleared first so that disposal always empties the page list.
                keepPages = false;
                ResetPrintState();

                base.Dispose(disposing);
            }
        }
        #endregion

        #endregion

        #region Asynchronous Work

        /// <summary>
        /// Counts active runs and, once a cancel is requested, hands out a pending task in place of
        /// the completed one. Runs that ask for the current task after the cancel therefore wait
        /// until the active count falls to zero. All fields are read and written under the token
        /// lock.
        /// </summary>
        private sealed class WorkTracker
        {
            private TaskCompletionSource<bool> cancelTask;
            private bool isCancelRequested;
            private int activeCount;
            private readonly object token = new object();
            private Task executorTask = Task.CompletedTask;

            public Task GetCurrentTask()
            {
                lock (token)
                {
                    return executorTask;
                }
            }

            public void IncrementPending()
            {
                lock (token)
                    activeCount += 1;
            }

            public bool IsCancelRequested()
            {
                lock (token)
                    return isCancelRequested;
            }

            public void RequestCancel()
            {
                lock (token)
                {
                    // A second request while one is pending is ignored, so every waiter keeps the
                    // same pending task.
                    if (isCancelRequested) return;

                    // RunContinuationsAsynchronously keeps awaiting code from running inline
                    // inside TrySetResult, on the thread that made the last decrement.
                    cancelTask = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    executorTask = cancelTask.Task;
                    isCancelRequested = true;
                }
            }

            public void DecrementPending()
            {
                TaskCompletionSource<bool> local = null;

                lock (token)
                {
                    activeCount -= 1;

                    // Nothing completes without a pending cancel or while runs are still active.
                    // With two active runs and a cancel, the first decrement leaves 1 and returns;
                    // the second reaches 0, clears the cancel and completes the pending task.
                    if (!isCancelRequested || activeCount > 0)
                        return;

                    local = cancelTask;
                    cancelTask = null;
                    executorTask = Task.CompletedTask;
                    isCancelRequested = false;
                }

                // Completed after the lock is released. local is non-null here because
                // isCancelRequested is only ever set together with cancelTask.
                local.TrySetResult(true);
            }
        }

        /// <summary>
        /// Starts the specified work units and waits for their completion.
        /// </summary>
        /// <param name="workUnits">The work units to run.</param>
        /// <param name="progress">The progress reporter, or null to create one.</param>
        /// <param name="raiseEvents">True to raise the failed, cancelled and completed events.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception> 
        /// <exception cref="EyeshotException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private protected async Task StartWorkAsync(IReadOnlyList<WorkUnit> workUnits, Progress<WorkUnit.ProgressChangedEventArgs> progress, bool raiseEvents)
        {
            // A null list throws, and an empty list returns before any waiting or UI change. A
            // null entry throws before any unit starts.
            if (workUnits is null)
                throw new ArgumentNullException(nameof(workUnits));

            if (workUnits.Count == 0)
                return;

            if (workUnits.Any(w => w is null))
                throw new ArgumentException(@"Work units cannot be null.", nameof(workUnits));

            #region init
            // The current task is normally already completed, but after a cancel it is the pending
            // task, which holds this run until earlier runs drain. The pending count is raised
            // only afterwards and is lowered in this run's finally block.
            await hod.GetCurrentTask();
            hod.IncrementPending();

            // hoe is awaited here and released as the last step of the finally block, so every run
            // that gets past this point gives it back, even when setup or a unit fails.
            await hoe.WaitAsync();

            // Tell there is a work in progress
            if (ProgressBar.Active)
            {
                // When the bar is active, its previous visibility and value are saved before it is
                // forced visible.
                ProgressBar.previousVisibility = ProgressBar.Visible;
                ProgressBar.previousValue = ProgressBar.Value;
                ProgressBar.Visible = true;
            }
            ProgressBar.Value = 0;
            ProgressBar.Text = "Loading ...";

            iij().gyr().Buttons.Add(ProgressBarCancelButton);

            // A caller-supplied reporter gets imw attached for this run and detached in the
            // finally block; otherwise a new reporter is built around imx.
            if (progress != null)
                progress.ProgressChanged += imw;
            else
                progress = new Progress<WorkUnit.ProgressChangedEventArgs>(imx);

            // A new CancellationTokenSource is created for each run. Its token is passed to every
            // unit, and it is disposed and cleared in the finally block.
            hoa = new CancellationTokenSource();
            List<Task> tasks = new List<Task>(workUnits.Count);
            #endregion

            try
            {
                // A cancel from an earlier run makes each run queued behind it fail here, before
                // any unit starts. The finally block still runs, with no tasks to inspect.
                if (hod.IsCancelRequested())
                    throw new EyeshotException("Work has been cancelled");

                // kmx becomes true if any unit is a WriteFileAsync, and is set back to false in
                // the finally block.
                kmx = false;

                // Prepare tasks
                foreach (WorkUnit workUnit in workUnits)
                {
                    // Each unit's progress is reset and its status set to InProgress before
                    // DoWorkAsync is called. Units start one after another in list order, so
                    // tasks[i] always belongs to workUnits[i].
                    workUnit.ResetProgress();

                    if (workUnit is WriteFile writeFile)
                        writeFile.PrepareEnvironmentData();

                    if (workUnit is WriteFileAsync)
                        kmx = true;

                    workUnit.Status = workUnitStatus.InProgress;
                    tasks.Add(workUnit.DoWorkAsync(progress, hoa.Token));
                }

                // An event left over from a previous run is disposed before a new one is created.
                if (hof != null)
                {
                    hof.Dispose();
                    hof = null;
                }

                // The event starts signaled unless a WriteFileAsync unit is present. It is set and
                // disposed in the finally block.
                hof = new AutoResetEvent(!kmx);

                // WhenAll finishes only when every task has ended. If any task failed or was
                // cancelled, the await throws at that point, and the finally block still records
                // each unit's outcome.
                hob = Task.WhenAll(tasks);

                // Wait for the end of all tasks
                await hob;
            }
            finally
            {
                // Errors during cleanup are swallowed, so the status reporting and the release of
                // hoe below still run.
                try
                {
                    hof?.Set();
                    hof?.Dispose();
                    hof = null;

                    progress.ProgressChanged -= imw;

                    hoa?.Dispose();
                    hoa = null;

                    hob = null;
                }
                catch
                {
                }

                iij().gys();
                ProgressBar?.fti(this);

                if (ProgressBarCancelButton != null)
                    ProgressBarCancelButton.gks(default(ToolBarButton.ph));

                // Only started tasks are inspected. If setup threw partway through, tasks is
                // shorter than workUnits, and the remaining units keep whatever status they had.
                for (int i = 0; i < tasks.Count; i++)
                {
                    var currentTask = tasks[i];
                    var currentWorkUnit = workUnits[i];

                    switch (currentTask.Status)
                    {
                        // A faulted unit is marked Failed, and the task's AggregateException is
                        // passed to the failed event.
                        case TaskStatus.Faulted:
                            currentWorkUnit.Status = workUnitStatus.Failed;
                            currentWorkUnit.WorkFailed(this);

                            if (raiseEvents)
                                FireWorkFailed(new WorkFailedEventArgs(currentWorkUnit, currentTask.Exception));

                            break;
                        // A cancelled unit marks the run for cancellation: runs already queued
                        // behind this one fail at the cancel check, and later ones wait until
                        // those have drained.
                        case TaskStatus.Canceled:
                            currentWorkUnit.Status = workUnitStatus.Cancelled;
                            hod.RequestCancel();
                            currentWorkUnit.WorkCancelled(this);

                            if (raiseEvents)
                                FireWorkCancelled(new WorkUnitEventArgs(currentWorkUnit));

                            hod.RequestCancel();

                            break;
                        // A completed unit reports 100 percent progress before its completed
                        // event, but only when events are raised.
                        case TaskStatus.RanToCompletion:
                            currentWorkUnit.Status = workUnitStatus.Completed;
                            currentWorkUnit.WorkCompleted(this);

                            if (raiseEvents)
                            {
                                FireProgressChanged(new WorkUnit.ProgressChangedEventArgs(100));
                                FireWorkCompleted(new WorkCompletedEventArgs(currentWorkUnit));
                            }
                            break;
                        default:
                            // A unit started before setup threw may still be running; it is left
                            // as it is, so the gate below is still released.
                            break;
                    }
                }

                // htj() runs unless hhp is set.
                if (!hhp)
                    htj();

                kmx = false;

                // The pending count is lowered before hoe is released. If this was the last
                // pending run after a cancel, the pending task completes here.
                hod.DecrementPending();
                hoe.Release();
            }
        }

        #endregion
    }
}
