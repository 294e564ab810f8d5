/*
 * Copies a texture's size and pixels so single colours can be read with out-of-range coordinates
 * clamped to the nearest edge.
 */
using UnityEngine;

public class BitmapData
{
	public int height;
	public int width;
	Color[] pixels;
	public BitmapData(Texture2D texture)
	{
		height=texture.height;
		width=texture.width;
		pixels=texture.GetPixels();
	}
	public Color getPixelColor(int x,int y){
		if(x>=width){
			x=width-1;
		}
		if(y>=height){
			y=height-1;
		}
		if(x<0){
			x=0;
		}
		if(y<0){
			y=0;
		}
		// Coordinates are clamped before indexing into the row-major array. With width 4 and
		// height 3, (5, -1) becomes (3, 0), which is index 3.
		return pixels[y*width+x];
		
	}
}
