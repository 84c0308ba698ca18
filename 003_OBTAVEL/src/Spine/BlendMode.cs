namespace Spine {
	// Public so BlendMode used in runtime exposed AtlasAttachmentLoader can be set to additive pages.
	public enum BlendMode { Normal, Additive, Multiply, Screen }
}
