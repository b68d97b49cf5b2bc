namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A view model whose list rows have a delete button.
    /// </summary>
    public interface IDeletableViewModel
    {
        void OnDeleteItem(AddElementItem _item);
    }
}
