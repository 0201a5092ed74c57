/*
 * Declares a void callback that receives sort-comparison event arguments.
 */
namespace com.mivenia.framework.common.ui
{
    public delegate void CustomSort(SortableBindingListSortCompareEventArgs args);
}
