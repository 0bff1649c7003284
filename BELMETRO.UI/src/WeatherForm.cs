/*
 * Looks up a city's weather through the webxml.WeatherWebService proxy and shows it in a read-only
 * box. The query button, or Enter through AcceptButton, sends the trimmed city name and joins the
 * returned lines with CRLF. Any exception's message is shown in the same box instead. Closing the
 * form raises CloseForm with the form as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETRO.UI
{
    /// <summary>
    /// 天气: the weather of a city from the weather web service (webxml/WeatherWebService, its URL a
    /// setting). Closing it tells the main window (CloseForm).
    /// </summary>
    public class WeatherForm : StandardForm
    {
        readonly TextBox txtCity = new TextBox { Location = new Point(60, 12), Width = 160 };
        readonly TextBox txtWeather = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(10, 45), Size = new Size(340, 180) };
        readonly Button btnQuery = new Button { Text = "查询", Location = new Point(230, 10) };

        public event ProjectEventHandler CloseForm;

        public WeatherForm()
        {
            Text = "天气";
            ClientSize = new Size(360, 235);
            btnQuery.Click += btnQuery_Click;
            Controls.AddRange(new Control[] { new Label { Text = "城市", Location = new Point(12, 15), AutoSize = true }, txtCity, btnQuery, txtWeather });
            AcceptButton = btnQuery;
            FormClosed += (s, e) => CloseForm?.Invoke(this, e);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                using (webxml.WeatherWebService service = new webxml.WeatherWebService { Timeout = 10000 })
                {
                    // A null result is treated as an empty array, so the box is emptied and no
                    // exception is thrown.
                    txtWeather.Text = string.Join("\r\n", service.getWeatherbyCityName(txtCity.Text.Trim()) ?? new string[0]);
                }
            }
            catch (Exception ex)
            {
                txtWeather.Text = "无法取得天气：" + ex.Message;
            }
        }
    }
}
