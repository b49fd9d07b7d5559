/*
 * Hosts an embedded web player with an audio level meter and a volume control. The constructor
 * fills the device list with active NAudio output endpoints. Play turns the channel label that the
 * list selection sets into a playlist URL. The next and previous buttons rewrite the "index=" at
 * the end of the loaded URL. Play also starts a meter loop: two async methods call each other
 * every 100 ms and share the meterRunning flag. The slider's value is packed into a winmm volume
 * word.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using NAudio.CoreAudioApi;

namespace RoAppVideo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    
    public partial class MainWindow : Window
    {
        /// <summary>
        /// P/Invoke declarations for the winmm waveOut volume functions; modificVolum calls the
        /// setter.
        /// </summary>
        private static class SoundMethod
        {
            [DllImport("winmm.dll")]
            public static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);
            [DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
            public static extern int WaveOutSetVolume(IntPtr hwo, uint dwVolume);
        }
        
        private bool meterRunning; // set while the meter loop below runs, so Play starts it only once

        /// <summary>
        /// 100 ms pause that myMetter_ValueChanger awaits between meter reads.
        /// </summary>
        private async Task PutTaskDelay()
        {
            await Task.Delay(100);
        }
        /// <summary>
        /// Same 100 ms pause, awaited by modificValue before it hands control back.
        /// </summary>
        private async Task PutTaskDelay2()
        {
            await Task.Delay(100);
        }
        public MainWindow() // aici ridicam fereastra
        {
            InitializeComponent();
            // Reload stays off until a playlist is loaded by Play or an index change.
            relButton.IsEnabled = false;
            // Lists only active render (output) endpoints, so myBox holds MMDevice objects that
            // the meter methods later cast back.
            MMDeviceCollection devices = new MMDeviceEnumerator().EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
            myBox.ItemsSource = devices;
            myBox.SelectedIndex = 0;
        }

        private async void MyButton_Click_1(object sender, RoutedEventArgs e)
        {
            // Clears the frame first, so each Play click starts from a blank page before the
            // chosen playlist loads.
            this.MyFrame.Source = new Uri("http://www.portal.example/blank.html");
            string custr = selCanal.Content.ToString();
            MyButton.IsEnabled = true;
            // Only this comparison ignores case; every other channel name must match the label
            // exactly.
            if (custr.ToUpper() == "ROTON")
            {
                // Each branch loads a playlist embed URL that ends in "index=1", enables reload
                // and starts the meter; the index buttons depend on that trailing index.
                this.MyFrame.Navigate("https://www.youtube.com/embed/videoseries?list=UUV-iSZdmPWV9pq-t-dlYzQg&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Cat Music")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUCTR5nIFvWBW9MeGEGPNG4g&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Media Pro")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UU6oZDJZhFSFjSSHpzkyr03g&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Red Clover")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UU_Guva8LCWanD6iPIfVg7hA&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "HaHaHa Production")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUZFZH5uzK8RVRE1lrP7L2yQ&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "GlobalRecords")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUXH2R1015c-YCZ2PO-0kanQ&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "MusicExpertCompany")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUtwJ6JZin-amNFenc1NppTQ&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Sprint Music")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UU-A_YLlckccD-SHyjh_dteA&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Music Mondo")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUUurCikQ1VubgVVTk3lfgQA&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else if (custr == "Noroc Media")
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUBgB1qWe3Pu-2MnwanNpSkw&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
            else
            {
                // Any label that matches no name falls back to the first playlist and resets the
                // label to match it.
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUV-iSZdmPWV9pq-t-dlYzQg&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                selCanal.Content = "Roton";
                relButton.IsEnabled = true;
                myMetter_ValueChanger();
            }
        }
        public void rightclick1(Object sender, RoutedEventArgs e) // intoarcerea pe prima pagina 
        {
            Uri uri = new Uri("http://www.portal.example/RoAppVideo.html");
            this.MyFrame.Source = uri;
            // Both buttons are disabled until a new channel is selected.
            MyButton.IsEnabled = false;
            relButton.IsEnabled = false;
        }
        public void listaCanale_SelectionChanged(object sender, SelectionChangedEventArgs e) // aici am initializat controlul selectlist
        {
            // SelectionChanged also fires when the selection is cleared, and with no item there is
            // nothing to show.
            if (listaCanale.SelectedItem == null) return;
            string chanels = listaCanale.SelectedItem.ToString();
            // Drops the first 37 characters of the item's text and keeps the rest as the channel
            // label, which Play compares by name. Shorter text makes Substring throw.
            selCanal.Content = chanels.Substring(37);
            playButton.IsEnabled = true;
        }
        public void MaresteIndex(object sender, RoutedEventArgs e)
        {
            // With nothing loaded, falls back to the first playlist so the index parse below has a
            // URL to work on.
            if (this.MyFrame.Source == null)
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUV-iSZdmPWV9pq-t-dlYzQg&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                selCanal.Content = "Roton";
            }
            // Takes the URL from character 170 onward and expects only "index=" and digits there.
            // Any other text there makes Int32.Parse throw.
            int curentIn = Int32.Parse(this.MyFrame.Source.ToString().Substring(170).Replace("index=", ""));
            curentIn += 1;
            // Caps the index at 100. For "index=7" the result is "index=8". At 100 the URL is left
            // as it is and the label shows 100.
            if (curentIn < 101)
            {
                string vadIndex = curentIn.ToString();
                vadCurentIndex.Content = vadIndex;
                string curInd = "index=";
                curInd += vadCurentIndex.Content;
                // Rebuilds the URL by swapping the old tail for the new "index=N" text. Setting
                // Source reloads the frame at that position.
                string newInd = this.MyFrame.Source.ToString().Replace(this.MyFrame.Source.ToString().Substring(170), curInd);
                this.MyFrame.Source = new Uri(newInd);
                relButton.IsEnabled = true;
            }
            else
            {
                vadCurentIndex.Content = 100;
            }

        }
        public void MicsoreazaIndex(object sender, RoutedEventArgs e)
        {
            if (this.MyFrame.Source == null)
            {
                this.MyFrame.Source = new Uri("https://www.youtube.com/embed/videoseries?list=UUV-iSZdmPWV9pq-t-dlYzQg&amp;autoplay=1&amp;version=3&amp;vq=hd1080&amp;controls=0&amp;showinfo=0&amp;cc_load_policy=0&amp;index=1");
                selCanal.Content = "Roton";
            }
            // Same tail parse as MaresteIndex, so the same layout of the URL is required.
            int curentIn = Int32.Parse(this.MyFrame.Source.ToString().Substring(170).Replace("index=", ""));
            curentIn -= 1;
            // Keeps the index at 1 or more. From "index=1" the result would be 0, so the URL is
            // kept and the label shows 1.
            if (curentIn > 0)
            {
                string vadIndex = curentIn.ToString();
                vadCurentIndex.Content = vadIndex;
                string curInd = "index=";
                curInd += vadCurentIndex.Content;
                string newInd = this.MyFrame.Source.ToString().Replace(this.MyFrame.Source.ToString().Substring(170), curInd);
                this.MyFrame.Source = new Uri(newInd);
                relButton.IsEnabled = true;
            }
            else
            {
                vadCurentIndex.Content = 1;
            }

        }

        public void modificVolum(object sender,RoutedPropertyChangedEventArgs<double> e)
        {   
            double dvalue = e.NewValue;
            // Scales the slider value by 10 to a 16-bit level. For example, 5 gives 65535*5/10 =
            // 32767 (0x7FFF). Values above 10 wrap through the mask, so 11 gives 72088 & 0xFFFF =
            // 6552.
            uint dwVal = (uint)(65535 * dvalue / 10) & 0xFFFF;
            // Copies the level into both halves, setting the left and right channels to the same
            // volume, e.g. 0x7FFF7FFF.
            uint dwVolNew = dwVal | (dwVal << 16); //NT4.0+
            SoundMethod.WaveOutSetVolume(System.IntPtr.Zero, dwVolNew);
            
        }
        private void relButton_Click(object sender, RoutedEventArgs e)
        {
            // Asks the loaded page to reload itself by script. The button stays disabled until
            // Play or an index change turns it back on.
            MyFrame.InvokeScript("eval", "window.location.reload(true)");
            relButton.IsEnabled = false;
        }

        /// <summary>
        /// This method and modificValue call each other after each 100 ms delay. Together they
        /// refresh the meter about every 100 ms for as long as the window runs. Only the first call
        /// to this method starts the loop; later calls return while it runs.
        /// </summary>
        public async void myMetter_ValueChanger()
        {
            // The flag is false only during the brief step inside modificValue. Calls from Play
            // while the loop runs return here.
            if (meterRunning) return;
            meterRunning = true;
            var myDevice = (MMDevice)myBox.SelectedItem;
            // MasterPeakValue runs from 0 to 1 and the meter from 0 to 100, so a peak of 0.42
            // shows as 42.
            myMetter.Value = (myDevice.AudioMeterInformation.MasterPeakValue * 100);
            await PutTaskDelay();
            modificValue();
        }
        public async void modificValue()
        {
            // Reads the device each tick, so picking another device in myBox changes the meter on
            // the next read.
            var myDevice = (MMDevice)myBox.SelectedItem;
            myMetter.Value = (myDevice.AudioMeterInformation.MasterPeakValue *100);
            await PutTaskDelay2();
            // Clears the flag just before calling back, so the guard lets this call through.
            // Without this reset the loop would stop after one round.
            meterRunning = false;
            myMetter_ValueChanger();
        }
    }
   
}
