namespace Common.Infrastructure.Enums
{
    /// <summary>
    /// The gallery and the single image view are named two ways in the files: the second names are aliases.
    /// </summary>
    public enum NavigationToViewEnum
    {
        ViewLibrary,
        ViewGallery,
        ViewSingleImage,
        ViewManageAccount,
        ViewOffline,
        ViewTrialExpired,
        EditModule,
        PreviewModule,
        RawModule,
        PanoramaModule,
        HdrModule,
        PortraitModule,
        FacialQualityModule,
        AiRelightModule,
        NoiseCleanerModule,
        SkyReplacementModule,
        ExtraPlugin,
        Advanced,
        LuminarEditor,
        ImportProject,
        Settings,
        Culling,
        DevelopLook,
        Picker,
        OrganizeModule = ViewGallery,
        GalleryDAM = ViewGallery,
        SingleImageView = ViewSingleImage
    }
}
