/*
 * Declares a page contract of two calls, Hide and Show, both without arguments.
 */
namespace Core.UI {
    public interface IMainMenuPage {
        void Hide();
        void Show();
    }
}
