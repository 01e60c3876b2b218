/*
 * Declares an empty model class for the roulette screen, with no members.
 */
using UISystem;

public class GachaViewModel {

}
