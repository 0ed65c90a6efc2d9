/*
 * One-way converter that shows a page only when VisibleIDX matches one of the numbers in its
 * ConverterParameter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace 밴드등록기.Views
{
    /// <summary>
    /// VisibleIDX가 ConverterParameter의 번호(| 로 여러 개) 중 하나일 때만 페이지 표시
    /// </summary>
    public class IndexVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match is by exact text. With parameter "2|3", a value of 3 becomes "3" and is
            // found, so the page is Visible. A value of -1, or a parameter written as "2| 3",
            // gives Collapsed.
            return parameter.ToString().Split('|').Contains(value.ToString()) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Page visibility is never written back to VisibleIDX.
            throw new NotSupportedException();
        }
    }
}
