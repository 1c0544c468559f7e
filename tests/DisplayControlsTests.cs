/*
 * Checks the histogram and spectrogram display controls by reading back the pixels of their
 * private bitmaps. Pixels.Of locks a named bitmap field and flattens it row by row into one int
 * per pixel: palette indices for 8-bit indexed bitmaps, the raw 32-bit word otherwise. Both test
 * classes compare against these arrays. The histogram tests cover log-scale mapping,
 * normalization, fading, noise de-emphasis and frequency label units. The spectrogram tests cover
 * value mapping, copying, clearing, scrolling, exposure events for off-screen lines and marker
 * clamping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    internal static class Pixels
    {
        /// <summary>
        /// The pixels of a control's bitmap, row by row: palette indices or ARGB values.
        /// </summary>
        public static int[] Of(object control, string bitmapField)
        {
            Bitmap bitmap = Ui.Field<Bitmap>(control, bitmapField);
            Rectangle all = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Locking with the bitmap's own pixel format leaves the data as stored. Each row
            // starts at Scan0 plus y times Stride because rows can carry padding past Width.
            BitmapData data = bitmap.LockBits(all, ImageLockMode.ReadOnly, bitmap.PixelFormat);
            int[] pixels = new int[bitmap.Width * bitmap.Height];
            for (int y = 0; y < bitmap.Height; y++)
            {
                if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    byte[] row = new byte[bitmap.Width];
                    // Bytes go into a row buffer first because Marshal.Copy cannot widen bytes
                    // into ints; each byte is then stored as an int index.
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, row.Length);
                    for (int x = 0; x < row.Length; x++)
                    {
                        pixels[y * bitmap.Width + x] = row[x];
                    }
                }
                else
                {
                    // For other formats, Width ints are copied straight into the result at the
                    // row's offset.
                    Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), pixels, y * bitmap.Width, bitmap.Width);
                }
            }
            bitmap.UnlockBits(data);
            return pixels;
        }
    }

    public class HistogramTests
    {
        [Fact]
        public void CountsMapToPaletteIndicesOnALogScale()
        {
            HistogramControl histogram = new HistogramControl();
            using (Ui.Show(histogram))
            {
                histogram.MaxBinCount = 100;
                // With MaxBinCount 100, the first 1 skips the leading 7, and the eight values
                // after it fill the bitmap. A count of 1 gives index 1, so any nonzero count
                // shows. A count of 10 is half the log range to 100 and gives 128. Both 100 and
                // the clamped 1000 give 255.
                histogram.PlotHistogram(new int[] { 7, 0, 1, 10, 100, 1000, 0, 0, 0 }, 1, 4, 2);
                Assert.Equal(new int[] { 0, 1, 128, 255, 255, 0, 0, 0 }, Pixels.Of(histogram, "m_Bitmap"));

                histogram.Normalize = true;
                // With Normalize on, the largest count, 1000, takes the place of MaxBinCount. So
                // 10 is a third of the log range and gives 85.
                histogram.PlotHistogram(new int[] { 0, 1, 10, 1000 }, 0, 2, 2);
                Assert.Equal(new int[] { 0, 1, 85, 255 }, Pixels.Of(histogram, "m_Bitmap"));
            }
        }

        [Fact]
        public void FadingDarkensAnEmptiedBinAndClearsItAtTheLastStep()
        {
            HistogramControl histogram = new HistogramControl();
            using (Ui.Show(histogram))
            {
                histogram.MaxBinCount = 100;
                histogram.SetFadingSteps(3);
                histogram.Fade = true;
                // The table is indexed first by fading step and then by palette index. A bin with
                // a fresh count is drawn from step 0.
                Color[][] table = Ui.Field<Color[][]>(histogram, "m_FadingTable");
                histogram.PlotHistogram(new int[] { 100, 0 }, 0, 2, 1);
                Assert.Equal(table[0][255].ToArgb(), Pixels.Of(histogram, "m_Bitmap")[0]);
                // Each plot with the bin empty moves it one step down the table at its last index,
                // 255. With three steps, the fourth plot has no step left and draws black.
                histogram.PlotHistogram(new int[] { 0, 0 }, 0, 2, 1);
                Assert.Equal(table[1][255].ToArgb(), Pixels.Of(histogram, "m_Bitmap")[0]);
                histogram.PlotHistogram(new int[] { 0, 0 }, 0, 2, 1);
                Assert.Equal(table[2][255].ToArgb(), Pixels.Of(histogram, "m_Bitmap")[0]);
                histogram.PlotHistogram(new int[] { 0, 0 }, 0, 2, 1);
                Assert.Equal(Color.Black.ToArgb(), Pixels.Of(histogram, "m_Bitmap")[0]);
                // Later steps are darker than step 0.
                Assert.True(table[1][255].GetBrightness() < table[0][255].GetBrightness());
            }
        }

        [Fact]
        public void CountsNearTheNoiseTraceAreDrawnDimmer()
        {
            HistogramControl histogram = new HistogramControl();
            using (Ui.Show(histogram))
            {
                histogram.MaxBinCount = 100;
                histogram.SetFadingSteps(10);
                histogram.Fade = true;
                histogram.DeEmphasizeNoise = true;
                // With 10 steps and MaxBinCount 100, a noise count of 90 puts its bin at step 9,
                // 20 at step 2 and 0 at step 0. So a count is drawn dimmer the higher the noise
                // trace under it.
                histogram.SetNoiseTrace(new int[] { 90, 20, 0 }, 0, 3);
                histogram.PlotHistogram(new int[] { 100, 100, 100 }, 0, 3, 1);
                Color[][] table = Ui.Field<Color[][]>(histogram, "m_FadingTable");
                Assert.Equal(new int[] { table[9][255].ToArgb(), table[2][255].ToArgb(), table[0][255].ToArgb() },
                    Pixels.Of(histogram, "m_Bitmap"));
            }
        }

        [Fact]
        public void FrequencyLabelsPickTheirUnits()
        {
            HistogramControl histogram = new HistogramControl();
            Label min = Ui.Field<Label>(histogram, "MinFreqLabel");
            Label max = Ui.Field<Label>(histogram, "MaxFreqLabel");
            // The labels change as soon as the frequencies are set, without the control being
            // shown. In this test 45e6 reads in MHz, 2e10 in GHz, 5e3 in KHz, 2.5e9 in MHz and 120
            // in Hz.
            histogram.MinFreq = 45e6;
            histogram.MaxFreq = 2e10;
            Assert.EndsWith(" MHz", min.Text);
            Assert.StartsWith("4.5", min.Text);
            Assert.EndsWith(" GHz", max.Text);
            histogram.MinFreq = 5e3;
            histogram.MaxFreq = 2.5e9;
            Assert.EndsWith(" KHz", min.Text);
            Assert.EndsWith(" MHz", max.Text);
            histogram.MinFreq = 120;
            Assert.EndsWith(" Hz", min.Text);
        }
    }

    public class SpectrogramTests
    {
        /// <summary>
        /// Every spectrogram test uses 4 bins and 10 lines, with -100 to 0 mapped onto the palette,
        /// so one row is four pixels. The list collects each ExposeScan event for the tests that
        /// check them.
        /// </summary>
        private static SpectrogramControl NewSpectrogram(List<SpectrogramControl.SpectrogramScanExposeEventArgs> exposed)
        {
            SpectrogramControl spectrogram = new SpectrogramControl();
            spectrogram.FrequencyBins = 4;
            spectrogram.ScanLines = 10;
            spectrogram.MinValue = -100;
            spectrogram.MaxValue = 0;
            spectrogram.ExposeScan += (sender, args) => exposed.Add(args);
            return spectrogram;
        }

        /// <summary>
        /// Rows are cut from the flattened bitmap four pixels at a time, matching FrequencyBins.
        /// </summary>
        private static int[] Row(SpectrogramControl spectrogram, int row)
        {
            int[] pixels = Pixels.Of(spectrogram, "m_SpectrogramBitmap");
            int[] result = new int[4];
            Array.Copy(pixels, row * 4, result, 0, 4);
            return result;
        }

        [Fact]
        public void ScansMapValuesBetweenMinAndMaxToPaletteIndices()
        {
            SpectrogramControl spectrogram = NewSpectrogram(new List<SpectrogramControl.SpectrogramScanExposeEventArgs>());
            // Values are scaled over -100 to 0 and truncated: -50 gives 127, -75 gives 63, -25
            // gives 191 and -1 gives 252. Out-of-range values clamp: 20 gives 255 and -200 gives
            // 0. The first scan starts at element 1, skipping the 9.
            spectrogram.AddScan(new double[] { 9, -100, -50, 0, 20, -200 }, 1, 4);
            spectrogram.AddScan(new double[] { -200, -75, -25, -1 }, 0, 4);
            Assert.Equal(new int[] { 0, 127, 255, 255 }, Row(spectrogram, 0));
            Assert.Equal(new int[] { 0, 63, 191, 252 }, Row(spectrogram, 1));
            // After two scans CurrentDrawLine is 2, one past the last row drawn.
            Assert.Equal(2u, spectrogram.CurrentDrawLine);

            SpectrogramControl copy = new SpectrogramControl();
            // CopyFrom carries both the bitmap rows and the draw position into a fresh control.
            copy.CopyFrom(spectrogram);
            Assert.Equal(new int[] { 0, 63, 191, 252 }, Row(copy, 1));
            Assert.Equal(2u, copy.CurrentDrawLine);

            // Clear zeroes the bitmap and sets the draw line back to 0.
            spectrogram.Clear();
            Assert.Equal(new int[4], Row(spectrogram, 0));
            Assert.Equal(0u, spectrogram.CurrentDrawLine);
        }

        [Fact]
        public void ScrollLinesPansAndBlanksPastAScreen()
        {
            SpectrogramControl spectrogram = NewSpectrogram(new List<SpectrogramControl.SpectrogramScanExposeEventArgs>());
            spectrogram.AddScan(new double[] { -100, -100, -100, -100 }, 0, 4);
            spectrogram.AddScan(new double[] { 0, 0, 0, 0 }, 0, 4);
            spectrogram.AddScan(new double[] { -50, -50, -50, -50 }, 0, 4);
            // Scrolling by one moves every row up and drops the -100 row. The freed bottom row is
            // blanked, the draw line falls from 3 to 2, and TopOfScreen becomes 1.
            spectrogram.ScrollLines(1);
            Assert.Equal(new int[] { 255, 255, 255, 255 }, Row(spectrogram, 0));
            Assert.Equal(new int[] { 127, 127, 127, 127 }, Row(spectrogram, 1));
            Assert.Equal(new int[4], Row(spectrogram, 2));
            Assert.Equal(1u, spectrogram.TopOfScreen);
            Assert.Equal(2u, spectrogram.CurrentDrawLine);

            // A scroll of 11 is more than the 10 rows, so the whole screen is blanked. TopOfScreen
            // still advances by 11, to 12, and the draw line ends at 0 rather than going below it.
            spectrogram.ScrollLines(11);
            Assert.Equal(new int[4], Row(spectrogram, 0));
            Assert.Equal(12u, spectrogram.TopOfScreen);
            Assert.Equal(0u, spectrogram.CurrentDrawLine);
        }

        [Fact]
        public void ShowingALineOffTheScreenExposesTheScansToFill()
        {
            List<SpectrogramControl.SpectrogramScanExposeEventArgs> exposed = new List<SpectrogramControl.SpectrogramScanExposeEventArgs>();
            SpectrogramControl spectrogram = NewSpectrogram(exposed);
            spectrogram.AddScan(new double[] { 0, 0, 0, 0 }, 0, 4);
            spectrogram.ScrollLines(40);
            spectrogram.ShowLine(40);
            Assert.Empty(exposed);

            // Moving the top up from 40 to 35 exposes five scans starting at 35, to be drawn from
            // screen row 0.
            spectrogram.ShowLine(35);
            Assert.Equal(new uint[] { 35, 5, 0 }, new uint[] { exposed[0].ScanNumber, exposed[0].NumberOfScans, exposed[0].ScreenPosition });
            Assert.Equal(35u, spectrogram.TopOfScreen);

            // Below the screen the freed bottom rows are exposed, from the old bottom scan on.
            spectrogram.ShowLine(38);
            Assert.Equal(new uint[] { 35, 3, 7 }, new uint[] { exposed[1].ScanNumber, exposed[1].NumberOfScans, exposed[1].ScreenPosition });
            Assert.Equal(38u, spectrogram.TopOfScreen);

            // More than a screen away, the whole screen is exposed.
            spectrogram.ShowLine(20);
            Assert.Equal(new uint[] { 20, 10, 0 }, new uint[] { exposed[2].ScanNumber, exposed[2].NumberOfScans, exposed[2].ScreenPosition });
            spectrogram.ShowLine(50);
            Assert.Equal(new uint[] { 40, 10, 0 }, new uint[] { exposed[3].ScanNumber, exposed[3].NumberOfScans, exposed[3].ScreenPosition });
        }

        [Fact]
        public void TheMarkerIsClampedToTheLastDrawnRow()
        {
            SpectrogramControl spectrogram = NewSpectrogram(new List<SpectrogramControl.SpectrogramScanExposeEventArgs>());
            for (int i = 0; i < 4; i++)
            {
                spectrogram.AddScan(new double[] { 0, 0, 0, 0 }, 0, 4);
            }
            spectrogram.ScrollLines(2);
            // After four scans and a scroll of two, TopOfScreen is 2. A marker of 50 is clamped to
            // BottomOfScreen minus TopOfScreen.
            spectrogram.MarkerLine = 50;
            Assert.Equal(spectrogram.BottomOfScreen - spectrogram.TopOfScreen, spectrogram.MarkerLine);
            // MarkerLineAbsolute is a scan number: 3 minus TopOfScreen 2 gives a screen-relative
            // MarkerLine of 1, and reading it back gives 3.
            spectrogram.MarkerLineAbsolute = 3;
            Assert.Equal(1u, spectrogram.MarkerLine);
            Assert.Equal(3u, spectrogram.MarkerLineAbsolute);
        }
    }
}
