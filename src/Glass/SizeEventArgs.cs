/*
 * Event data holding a width and height, taken unvalidated from cx and cy.
 */
using System;

namespace Glass
{
    public class SizeEventArgs:EventArgs
    {
            public int _width;
            public int _height;
            public SizeEventArgs(int cx,int cy)
            {
                _width = cx;
                _height = cy;
            }
    }
}
