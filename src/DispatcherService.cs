using System;
using System.Windows;

namespace 밴드등록기
{
    /// <summary>
    /// 작업 스레드에서 바인딩된 값을 바꿀 때 UI 스레드에서 실행
    /// </summary>
    public static class DispatcherService
    {
        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;

            // UI 스레드이거나 애플리케이션이 없으면 바로 실행
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }
}
