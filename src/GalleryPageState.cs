/*
 * Serializable set of gallery views: albums, thumbnail photos, or a single photo.
 */
using System;

[Serializable]
public enum GalleryPageState
{
	AlbumsPage,
	ThumbnailPhotosPage,
	PhotoPage	
}
