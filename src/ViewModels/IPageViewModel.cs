namespace 밴드등록기.ViewModels
{
    /// <summary>
    /// 메인 창에 표시되는 페이지의 뷰모델
    /// </summary>
    public interface IPageViewModel
    {
        string Name { get; }
    }
}
