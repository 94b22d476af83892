// Stand-in for Gma.QrCodeNet's QrCodeGraphicControl (QrCode.Net is not served): draws its Text as
// a QR code with ZXing.Net, with only the members NorroRel's Footer uses.
using System;
using System.Drawing;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }
}

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules { Zero = 0, Two = 2, Four = 4 }
}

namespace Gma.QrCodeNet.Encoding.Windows.Forms
{
    using Gma.QrCodeNet.Encoding.Windows.Render;

    public class QrCodeGraphicControl : Control
    {
        private static readonly ZXing.QrCode.Internal.ErrorCorrectionLevel[] s_levels =
        {
            ZXing.QrCode.Internal.ErrorCorrectionLevel.L, ZXing.QrCode.Internal.ErrorCorrectionLevel.M,
            ZXing.QrCode.Internal.ErrorCorrectionLevel.Q, ZXing.QrCode.Internal.ErrorCorrectionLevel.H
        };

        private Bitmap m_image;

        public QrCodeGraphicControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// In this stub a new level, like a new QuietZoneModule, shows only once Text changes
        /// again, because only OnTextChanged builds the image; Gma.QrCodeNet's control rebuilds the
        /// code when either property is set.
        /// </summary>
        public ErrorCorrectionLevel ErrorCorrectLevel { get; set; } = ErrorCorrectionLevel.M;

        public QuietZoneModules QuietZoneModule { get; set; } = QuietZoneModules.Two;

        protected override void OnTextChanged(EventArgs e)
        {
            m_image?.Dispose();
            m_image = null;
            if (!String.IsNullOrEmpty(Text))
            {
                var writer = new BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = new QrCodeEncodingOptions
                    {
                        ErrorCorrection = s_levels[(int)ErrorCorrectLevel],
                        Margin = (int)QuietZoneModule
                    }
                };
                m_image = writer.Write(Text);
            }
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_image == null)
                return;
            // Square, as large as fits, drawn without smoothing so the modules stay sharp.
            int size = Math.Min(ClientSize.Width, ClientSize.Height);
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            e.Graphics.DrawImage(m_image, new Rectangle(0, 0, size, size));
        }
    }
}
