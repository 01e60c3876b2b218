/*
 * Declares an empty model class for the game screen, with no members.
 */
using UISystem;

public class GameViewModel {

}
