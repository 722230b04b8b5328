/*
 * Corner flags; TopAll, BottomAll and All (15) combine them.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public enum RectangleEdgeFilter
{
	None = 0,
	TopLeft = 1,
	TopRight = 2,
	BottomLeft = 4,
	BottomRight = 8,
	TopAll = TopLeft | TopRight,
	BottomAll = BottomLeft | BottomRight,
	All = 15
}
