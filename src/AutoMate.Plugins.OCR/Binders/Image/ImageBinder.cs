namespace AutoMate.Plugins.OCR.Binders.Image
{
    /// <summary>What the image editors that turn a source image into a destination image share, with the file options.</summary>
    public abstract class ImageBinder : ActivityBinder
    {
        public string SourceImage { get => Get<string>(); set => Set(value); }
        public string DestinationImage { get => Get<string>(); set => Set(value); }
        public string Dataset { get => Get<string>(); set => Set(value); }
        public bool IfNewerThan { get => Get<bool>(); set => Set(value); }
        public bool IfOlderThan { get => Get<bool>(); set => Set(value); }
        public bool OverwriteIfExist { get => Get<bool>(); set => Set(value); }
    }
}
