/*
 * Draws a horizontal bar with one or two draggable slider images placed at the fractions Value1
 * and Value2 of the track, whose width is the control width minus imgOffset. Each paint draws the
 * parent or the back colour, the bar and the images into a cached bitmap, and a size change
 * discards that bitmap. A mouse press picks a slider through getTargetSlider and records where the
 * drag started. Each move converts the pixel distance into a fraction, optionally snaps and clamps
 * it, repaints and raises ValuesChanging, and releasing the button raises ValuesChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;

namespace DrareRa.FormControls {
	public partial class DoubleSlider : Control {
		/// <summary>
		/// How close a value must be to a quarter mark for Clip to snap it: 0.27 becomes 0.25,
		/// while 0.31 stays.
		/// </summary>
		const float CLIP_PRECISION = 0.05f;
		private Bitmap _backBuffer;
		private Image _sliderImg1;
		private Image _sliderImg2;
		/// <summary>
		/// Width of the wider slider image, or 0 when neither is set; the bar and the slider travel
		/// both span Width minus this value.
		/// </summary>
		int imgOffset;
		ToolTip ToolTip;
		/// <summary>
		/// Drag start pointer X and value: each move computes the new value from these rather than
		/// from the previous move.
		/// </summary>
		int startX;
		float startValue;
		/// <summary>
		/// 0 when no drag is active, 1 while Value1 is dragged, 2 while Value2 is dragged.
		/// </summary>
		int dragging;

		[System.ComponentModel.DefaultValue( VerticalAlignment.Center )]
		[System.ComponentModel.Description( "Slider position about the bar" )]
		[System.ComponentModel.Category( "Appearance" )]
		public VerticalAlignment SliderPosition { get; set; }

		[System.ComponentModel.DefaultValue( 20 )]
		[System.ComponentModel.Description( "Slider image 1" )]
		[System.ComponentModel.Category( "Appearance" )]
		public Image SliderImg1 {
			get { return _sliderImg1; }
			// Recomputes imgOffset so the bar and track follow the new image width; nothing here
			// triggers a repaint.
			set {
				_sliderImg1 = value;
				updateOffset();
			}
		}
		[System.ComponentModel.DefaultValue( 20 )]
		[System.ComponentModel.Description( "Slider image 2" )]
		[System.ComponentModel.Category( "Appearance" )]
		public Image SliderImg2 {
			get { return _sliderImg2; }
			set {
				_sliderImg2 = value;
				updateOffset();
			}
		}

		public string ToolTip1 { get; set; }

		public string ToolTip2 { get; set; }

		public float Value1 { get; set; }

		public float Value2 { get; set; }


		[System.ComponentModel.DefaultValue( false )]
		[System.ComponentModel.Description( "Clip to end and mid points" )]
		[System.ComponentModel.Category( "Behavior" )]
		public Boolean Clipping { get; set; }

		[System.ComponentModel.DefaultValue( false )]
		[System.ComponentModel.Description( "Only use one of the sliders" )]
		[System.ComponentModel.Category( "Behavior" )]
		public bool SingleSlider { get; set; }


		public event EventHandler ValuesChanged;
		public event EventHandler ValuesChanging;

		public DoubleSlider() {
			InitializeComponent();
			ToolTip = new ToolTip();
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			ToolTip.Active = true;
			SingleSlider = false;
			Value1 = 0;
			Value2 = 1.0f;
			SliderPosition = VerticalAlignment.Center;
			updateOffset();
		}

		protected override void OnPaintBackground( PaintEventArgs e ) {
			//Don't draw the background, we'll do it in OnPaint and render it to a back buffer
		}

		/// <summary>
		/// Shifts the graphics by this control's position so the parent paints the area behind it
		/// at matching coordinates, and undoes the shift in finally even if the parent's painting
		/// throws.
		/// </summary>
		private void PaintParentBackground( PaintEventArgs e ) {
			if( Parent != null ) {
				Rectangle rect = new Rectangle( Left, Top, Width, Height );
				e.Graphics.TranslateTransform( -rect.X, -rect.Y );
				try {
					using( PaintEventArgs pea = new PaintEventArgs( e.Graphics, rect ) ) {
						pea.Graphics.SetClip( rect );
						InvokePaintBackground( Parent, pea );
						InvokePaint( Parent, pea );
					}
				} finally {
					e.Graphics.TranslateTransform( rect.X, rect.Y );
				}
			} else {
				e.Graphics.FillRectangle( SystemBrushes.Control, ClientRectangle );
			}
		}

		protected override void OnPaint( PaintEventArgs e ) {
			if( _backBuffer == null ) {
				_backBuffer = new Bitmap( ClientSize.Width, ClientSize.Height );
			}
			var gfx = Graphics.FromImage( _backBuffer );
			if( !( BackColor == Color.Transparent ) ) {
				gfx.Clear( BackColor );
			} else {
				PaintParentBackground( new PaintEventArgs( gfx, this.Bounds ) );
			}

			var newPen = new Pen( Color.Black, 2.0f );

			// The 4-pixel bar is centred for Center, straddles the top edge for Bottom and the
			// bottom edge for Top.
			switch( SliderPosition ) {
				case VerticalAlignment.Center:
					DrawRoundedRectangle( gfx, new Rectangle( imgOffset / 2, Height / 2 - 2, Width - imgOffset, 4 ), 2, newPen, newPen.Color );
					break;
				case VerticalAlignment.Bottom:
					DrawRoundedRectangle( gfx, new Rectangle( imgOffset / 2, -2, Width - imgOffset, 4 ), 2, newPen, newPen.Color );
					break;
				case VerticalAlignment.Top:
					DrawRoundedRectangle( gfx, new Rectangle( imgOffset / 2, Height - 2, Width - imgOffset, 4 ), 2, newPen, newPen.Color );
					break;
			}

			// With a single slider, a bounding value of 2.0 puts the meeting point far past the
			// right end, so the first image is not cut short.
			if( _sliderImg1 != null )
				DrawSlider( gfx, Value1, _sliderImg1, SingleSlider ? 2.0f : Value2, false );
			if( _sliderImg2 != null && !SingleSlider )
				DrawSlider( gfx, Value2, _sliderImg2, Value1, true );

			gfx.Dispose();
			e.Graphics.DrawImageUnscaled( _backBuffer, 0, 0 );
		}

		/// <summary>
		/// Fills a closed path made of four corner arcs, each inside a CornerRadius-sized square.
		/// </summary>
		private void DrawRoundedRectangle( Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor ) {
			GraphicsPath gfxPath = new GraphicsPath();
			gfxPath.AddArc( Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90 );
			gfxPath.AddArc( Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90 );
			gfxPath.AddArc( Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90 );
			gfxPath.AddArc( Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90 );
			gfxPath.CloseAllFigures();

			gfx.FillPath( new SolidBrush( FillColor ), gfxPath );
		}

		private void updateOffset() {
			if( ( _sliderImg1 != null ) && ( _sliderImg2 != null ) ) {
				imgOffset = SliderImg1.Width > SliderImg2.Width ? SliderImg1.Width : SliderImg2.Width;
			} else if( _sliderImg1 != null ) {
				imgOffset = _sliderImg1.Width;
			} else if( _sliderImg2 != null ) {
				imgOffset = _sliderImg2.Width;
			} else {
				imgOffset = 0;
			}
		}

		/// <summary>
		/// Draws the image at value times the track width, cut where it would cross the point
		/// midway between the two sliders: the lower image (higher false) loses its right part and
		/// the higher one its left part. Example: width 202, 20-pixel images, Value1 0.45 and
		/// Value2 0.5 give a midpoint of round(182 × 0.475 + 10) = 96; the first image starts at 81
		/// and keeps 15 pixels, the second starts at 91 and is drawn from 96 using its last 15
		/// pixels.
		/// </summary>
		private void DrawSlider( Graphics g, float value, Image image, float boundingValue, bool higher ) {
			int h = 0;
			switch( SliderPosition ) {
				case VerticalAlignment.Center:
					h = ( Height - image.Height ) / 2;
					break;
				case VerticalAlignment.Bottom:
					h = 0;
					break;
				case VerticalAlignment.Top:
					h = Height - image.Height;
					break;
			}
			var x = (int) ( ( Width - imgOffset ) * value );

			var drawRect = new Rectangle( 0, 0, image.Width, image.Height );
			var targetX = (int) Math.Round( ( Width - imgOffset ) * ( boundingValue + value ) / 2.0f + imgOffset / 2 );

			if( ( x < targetX ) && ( higher != false ) ) {
				drawRect.Width = ( x + image.Width ) - targetX;
				drawRect.X = ( targetX - x );
				x = targetX;
			} else if( drawRect.Width > targetX - x ) {
				if( !higher )
					drawRect.Width = targetX - x;
			}

			g.DrawImage( image, new Rectangle( x, h, drawRect.Width, drawRect.Height ), drawRect, GraphicsUnit.Pixel );
		}

		/// <summary>
		/// Presses that miss every slider leave dragging unchanged, which is 0 after any release,
		/// so later moves do nothing.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e ) {
			int s = getTargetSlider( new System.Drawing.Point( e.X, e.Y ) );
			switch( s ) {
				case 0:
					startX = e.X;
					startValue = Value1;
					dragging = 1;
					break;
				case 1:
					startX = e.X;
					startValue = Value2;
					dragging = 2;
					break;
			}
		}

		/// <summary>
		/// Compares the pointer, shifted left by imgOffset/2, with each slider's pixel position.
		/// When both sliders are within imgOffset, the side of their midpoint decides; otherwise a
		/// slider must be within imgOffset/2. Returns -1 on a miss, and with no images imgOffset is
		/// 0, so nothing can be hit.
		/// </summary>
		private int getTargetSlider( System.Drawing.Point p ) {
			var slider1x = Math.Abs( ( p.X - ( imgOffset / 2 ) ) - ( Width - imgOffset ) * Value1 );
			var slider2x = Math.Abs( ( p.X - ( imgOffset / 2 ) ) - ( Width - imgOffset ) * Value2 );

			if( ( slider2x < imgOffset ) && ( slider1x < imgOffset ) && !SingleSlider ) {
				return ( ( ( p.X - ( imgOffset / 2 ) ) < ( ( Width - imgOffset ) * ( Value1 + Value2 ) / 2.0f ) ) ? 0 : 1 );
			} else if( slider1x < ( imgOffset / 2 ) ) {
				return 0;
			} else if( ( slider2x < ( imgOffset / 2 ) ) && !SingleSlider ) {
				return 1;
			}

			return -1;
		}

		/// <summary>
		/// ValuesChanged fires on every release, whether or not a slider moved.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e ) {
			dragging = 0;
			if( ValuesChanged != null ) ValuesChanged.Invoke( this, new EventArgs() );
		}

		protected override void OnMouseMove( MouseEventArgs e ) {
			if( dragging != 0 ) {
				if( ( e.Button == MouseButtons.Left ) && ( dragging == 1 ) ) {
					// Start value plus the drag as a fraction of the track: with width 202 and
					// imgOffset 20, a 91-pixel move from 0.2 gives 0.7.
					Value1 = ( (float) ( e.X - startX ) / (float) ( Width - imgOffset ) + startValue );
					if( Clipping ) {
						Value1 = Clip( Value1 );
					}
					// Clamping comes after snapping, so Value1 ends between 0 and Value2.
					Value1 = Value1 < 0.0f ? 0.0f : Value1 >= Value2 ? Value2 : Value1;
					Invalidate();
				} else if( ( e.Button == MouseButtons.Left ) && ( dragging == 2 ) ) {
					Value2 = ( (float) ( e.X - startX ) / (float) ( Width - imgOffset ) + startValue );
					if( Clipping ) {
						Value2 = Clip( Value2 );
					}
					Value2 = Value2 <= Value1 ? Value1 : Value2 > 1.0f ? 1.0f : Value2;
					Invalidate();
				}
				// Raised on every move during a drag, even if the left button is not held and no
				// value changed.
				if( ValuesChanging != null ) ValuesChanging.Invoke( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Values farther than CLIP_PRECISION from every quarter mark pass through unchanged.
		/// </summary>
		private float Clip( float value ) {
			float tempValue = value;

			//Make sure our values clip to 0, .25, .5, .75, and 1.0
			if( Math.Abs( tempValue - 0.0f ) < CLIP_PRECISION ) tempValue = 0.0f;
			if( Math.Abs( tempValue - 0.25f ) < CLIP_PRECISION ) tempValue = 0.25f;
			if( Math.Abs( tempValue - 0.5f ) < CLIP_PRECISION ) tempValue = 0.5f;
			if( Math.Abs( tempValue - 0.75f ) < CLIP_PRECISION ) tempValue = 0.75f;
			if( Math.Abs( tempValue - 1.0f ) < CLIP_PRECISION ) tempValue = 1.0f;
			return tempValue;
		}

		protected override void OnMouseHover( EventArgs e ) {
			// Cursor.Position is in screen coordinates, so it is converted to client coordinates
			// before hit-testing.
			int s = getTargetSlider( PointToClient( Cursor.Position ) );
			switch( s ) {
				case 0:
					ToolTip.Show( ToolTip1, this );
					break;
				case 1:
					if( !SingleSlider ) ToolTip.Show( ToolTip2, this );
					break;
				default:
					ToolTip.Hide( this );
					break;
			}
			base.OnMouseHover( e );
		}

		/// <summary>
		/// Dropping the buffer makes the next OnPaint allocate one at the new client size.
		/// </summary>
		protected override void OnSizeChanged( EventArgs e ) {
			if( _backBuffer != null ) {
				_backBuffer.Dispose();
				_backBuffer = null;
			}
			base.OnSizeChanged( e );
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
