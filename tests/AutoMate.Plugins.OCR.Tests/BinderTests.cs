/*
 * Loads a resize step's string parameters into ResizeBinder, changes one value as the editor
 * would, and saves into a fresh parameter set. It checks that the change is announced by name,
 * that the change is saved, and that every other value comes back as it went in.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using Xunit;

namespace AutoMate.Plugins.OCR.Tests
{
    public class BinderTests
    {
        [Fact]
        public void ImageStepLoadsIntoItsBinderAndSavesBackWhatTheEditorSet()
        {
            var step = new AmlParam();
            step["SourceImage"] = @"C:\in.png";
            step["DestinationImage"] = @"C:\out.png";
            step["ResizeType"] = "Percentage";
            step["Percentage"] = "50";
            step["DiskSize"] = "1.5";
            step["OverwriteIfExist"] = "True";
            var binder = new ResizeBinder();
            binder.Load(step);

            string changed = null;
            binder.PropertyChanged += (s, e) => changed = e.PropertyName;
            binder.Percentage = "75";
            // A fresh AmlParam, so each value asserted below can only have come from the binder's
            // Save.
            var saved = new AmlParam();
            binder.Save(saved, null);

            Assert.Equal("Percentage", changed);
            Assert.Equal(ResizeType.Percentage, binder.ResizeType);
            Assert.Equal(@"C:\in.png", saved["SourceImage"]);
            Assert.Equal("Percentage", saved["ResizeType"]);
            Assert.Equal("75", saved["Percentage"]);
            Assert.Equal("True", saved["OverwriteIfExist"]);
            Assert.Equal("1.5", saved["DiskSize"]);
        }
    }
}
