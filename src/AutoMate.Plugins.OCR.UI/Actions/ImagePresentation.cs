/*
 * Gives ImageAction, which the ActionPresentation attribute ties it to, its icons and editor
 * window height. Every sized icon is cut by IconHelper from the single IR.ActionImage resource,
 * and the combo icon is that resource unscaled. The class holds no state, so each getter rebuilds
 * its value on every read.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.UI;
using System;
using IR = AutoMate.Resources.Plugins.OCR.R;

namespace AutoMate.Plugins.OCR.UI.Actions
{
    [ActionPresentation(Presents = typeof(ImageAction))]
    public class ImagePresentation : ActionPresentation
    {
        /// <summary>
        /// The four sized getters differ only in the IconHelper method, so a new resource must be
        /// swapped in all of them to keep the sizes matching.
        /// </summary>
        public override System.Drawing.Icon ActionIcon16
        {
            get
            {
                return IconHelper.GetSize16(IR.ActionImage);
            }
        }

        public override System.Drawing.Icon ActionIcon32
        {
            get
            {
                return IconHelper.GetSize32(IR.ActionImage);
            }
        }

        public override System.Drawing.Icon ActionIcon48
        {
            get
            {
                return IconHelper.GetSize48(IR.ActionImage);
            }
        }

        public override System.Drawing.Icon ActionIcon64
        {
            get
            {
                return IconHelper.GetSize64(IR.ActionImage);
            }
        }
        public override int DefaultWindowHeight
        {
            get
            {
                return 560;
            }
        }

        public override System.Drawing.Icon ActionIconCombo => IR.ActionImage;

        public override string VectorDrawingBrush
        {
            get
            {
                return String.Empty;
            }
        }
    }
}
