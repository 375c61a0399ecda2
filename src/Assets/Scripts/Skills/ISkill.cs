using System.Collections;

/// what the player's skills and the enemies' shots share
public interface ISkill {
	IEnumerator DestroySkill ();
}
