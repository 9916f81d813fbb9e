using Android.App;
using Android.Content;
using Cyvirex.Renderers;
using System;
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
        private bool _isCancel = false;

        public CustomDatePickerRendererAndroid(Context context) : base(context)
        {
        }

        protected override DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            var dialog = base.CreateDatePickerDialog(year, month, day);

            _isCancel = false;

            dialog.CancelEvent += OnCancelEvent;
            dialog.DismissEvent += OnDismissEvent;
            return dialog;
        }

        private void OnCancelEvent(object sender, EventArgs e)
        {
            _isCancel = true;
        }

        // The dialog is dismissed after a choice and after a cancel alike, and the picker keeps its focus.
        private void OnDismissEvent(object sender, EventArgs e)
        {
            Element.Unfocus();
            if (!_isCancel)
                (Element as CustomDatePicker)?.OnDateSelected?.Invoke();
        }
    }
}
