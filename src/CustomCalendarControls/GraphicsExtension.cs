using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Drawing helpers for rectangles with rounded corners.
/// </summary>
public static class GraphicsExtension
{
    /// <summary>
    /// Fills a rectangle whose corners named in the filter are rounded; the radius is cut down to
    /// what fits in the rectangle.
    /// </summary>
    public static void FillRoundedRectangle(this Graphics g, Brush brush, Rectangle rect, int radius, RectangleEdgeFilter filter)
    {
        if (rect.Width <= 0 || rect.Height <= 0)
            return;
        int diameter = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height));
        if (diameter <= 0 || filter == RectangleEdgeFilter.None)
        {
            g.FillRectangle(brush, rect);
            return;
        }
        using (GraphicsPath path = new GraphicsPath())
        {
            if ((filter & RectangleEdgeFilter.TopLeft) != 0)
                path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if ((filter & RectangleEdgeFilter.TopRight) != 0)
                path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270, 90);
            else
                path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if ((filter & RectangleEdgeFilter.BottomRight) != 0)
                path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if ((filter & RectangleEdgeFilter.BottomLeft) != 0)
                path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90, 90);
            else
                path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();
            g.FillPath(brush, path);
        }
    }
}
