using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Cyvirex.Renderers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomTimePicker), typeof(Cyvirex.Android.Renderers.CustomTimePickerRendererAndroid))]

namespace Cyvirex.Android.Renderers
{
    public class CustomTimePickerRendererAndroid : TimePickerRenderer
    {
        protected Xamarin.Forms.TimePicker _element;
        private global::Android.App.TimePickerDialog _dialog;
        private bool _isCancel = false;
        private CustomTimePicker _customTimePicker = null;

        public CustomTimePickerRendererAndroid(Context context) : base(context)
        {
        }

        protected override global::Android.App.TimePickerDialog CreateTimePickerDialog(int hours, int minutes)
        {
            _dialog = new global::Android.App.TimePickerDialog(Context, (o, e) =>
            {
                double mins = e.HourOfDay * 60 + e.Minute;
                _element.Time = TimeSpan.FromMinutes(mins);
                ((IElementController)_element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            }, hours, minutes, false);

            _isCancel = false;

            _dialog.DismissEvent += OnDismissEvent;
            _dialog.CancelEvent += OnCancelEvent;
            return _dialog;
        }

        private void OnCancelEvent(object sender, EventArgs e)
        {
            _isCancel = true;
        }

        private void OnDismissEvent(object sender, EventArgs e)
        {
            // In xamarin forms, the focus/unfocus relies on the renderer implementation.
            // Normally, the picker loses focus after user selected an item from the picker.
            // But in our android app, the picker use the TimePickerDialog to present time picker with material
            // style. The dialog doesn't inherit from the picker view, hence the picker couldn't lose focus automatically
            // after selection.
            // The cancel button also invokes OnDismissEvent, so check if it's caused by pressing the cancel button here.
            _element.Unfocus();
            if (!_isCancel)
                _customTimePicker?.OnTimeSelected?.Invoke();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.TimePicker> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
                _element = null;

            if (e.NewElement != null)
            {
                _element = e.NewElement;
                Control.Gravity = GravityFlags.CenterHorizontal;
            }

            if (_element is CustomTimePicker customTimePicker)
            {
                _customTimePicker = customTimePicker;
            }
        }
    }
}
