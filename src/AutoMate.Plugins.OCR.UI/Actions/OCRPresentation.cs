/*
 * Gives OCRAction the same presentation as the image action, drawing every icon from IR.ActionOcr.
 * IconHelper cuts the sized icons, and the combo icon is the resource itself. Unlike the image
 * presentation, it does not override DefaultWindowHeight.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.UI;
using System;
using IR = AutoMate.Resources.Plugins.OCR.R;

namespace AutoMate.Plugins.OCR.UI.Actions
{
    [ActionPresentation(Presents = typeof(OCRAction))]
    public class OCRPresentation : ActionPresentation
    {
        public override System.Drawing.Icon ActionIcon16
        {
            get
            {
                return IconHelper.GetSize16(IR.ActionOcr);
            }
        }

        public override System.Drawing.Icon ActionIcon32
        {
            get
            {
                return IconHelper.GetSize32(IR.ActionOcr);
            }
        }

        public override System.Drawing.Icon ActionIcon48
        {
            get
            {
                return IconHelper.GetSize48(IR.ActionOcr);
            }
        }

        public override System.Drawing.Icon ActionIcon64
        {
            get
            {
                return IconHelper.GetSize64(IR.ActionOcr);
            }
        }

        /// <summary>
        /// Returned unscaled, unlike the four sized getters above.
        /// </summary>
        public override System.Drawing.Icon ActionIconCombo
        {
            get
            {
                return IR.ActionOcr;
            }
        }

        public override String VectorDrawingBrush
        {
            get
            {
                return String.Empty;
            }
        }
    }
}
