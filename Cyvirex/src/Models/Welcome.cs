using Xamarin.Forms;

namespace Cyvirex.Models
{
    /// <summary>
    /// One slide of the welcome carousel.
    /// </summary>
    public class Welcome
    {
        public string HeaderText { get; set; }
        public string Footer { get; set; }
        public ImageSource ImageSource { get; set; }
    }
}
