using Android.App;
using Android.Content;
using Cyvirex.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomDatePicker), typeof(Cyvirex.Android.Renderers.CustomDatePickerRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    /// <summary>
    /// Runs the CustomDatePicker's OnDateSelected when a date is chosen, as CustomTimePickerRendererAndroid
    /// does for a time; cancelling the dialog does not run it.
    /// </summary>
    public class CustomDatePickerRendererAndroid : DatePickerRenderer
    {
        public CustomDatePickerRendererAndroid(Context context) : base(context)
        {
        }

        protected override DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            var dialog = base.CreateDatePickerDialog(year, month, day);
            var isCancel = false;

            // The dialog is dismissed after a choice and after a cancel alike, and the picker keeps its focus.
            dialog.CancelEvent += (sender, e) => isCancel = true;
            dialog.DismissEvent += (sender, e) =>
            {
                Element.Unfocus();
                if (!isCancel)
                    (Element as CustomDatePicker)?.OnDateSelected?.Invoke();
            };
            return dialog;
        }
    }
}
