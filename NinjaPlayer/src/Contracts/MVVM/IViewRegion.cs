namespace NinjaPlayer.Contracts.MVVM
{
    /// <summary>
    /// A view model whose view is shown in a region under ViewName.
    /// </summary>
    public interface IViewRegion
    {
        string ViewName { get; }
    }
}
