/*
 * A registration page that binds a two-entry list of named options with ids 1 and 2 as its binding
 * context. It opens the About page when ok is clicked, and shows a front-camera photo in
 * PhotoImage.
 */
using System;
using System.Collections.Generic;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register : ContentPage
    {
        public Register()
        {
            this.InitializeComponent();
            // The list itself becomes the binding context, so XAML bindings resolve against these
            // two entries.
            this.BindingContext = new List<sex_source>
            {
                new sex_source { Name = "ذكر", sex_id = 1 },
                new sex_source { Name = "انثى", sex_id = 2 }
            };

        }

        private async void ok_Clicked(object sender, EventArgs e)
        {
           await Navigation.PushAsync(new About());
        }

        private async void CameraButton_Clicked(object sender, EventArgs e)
        {
            var store_option = new StoreCameraMediaOptions()
            {
                DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Front,
                Directory = "Ixtetia Security",
                Name = null,
                SaveToAlbum = true,
                CompressionQuality = 60
            };


            var file = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(store_option);

            // A null result means no photo came back, so the handler stops before touching
            // PhotoImage.
            if (file == null) return;

            // The lambda defers opening the file's stream until the image needs it.
            PhotoImage.Source = ImageSource.FromStream(() =>
            {
                var stream = file.GetStream();
                return stream;
            });
            
        }
        /// <summary>
        /// Name is the text for each option and sex_id its number, 1 or 2 here.
        /// </summary>
        public class sex_source{
            public string Name { get; set; }
            public int sex_id { get; set; }

        }
    }
}
