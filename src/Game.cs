/*
 * Serializable class whose only member is the static reference current.
 */
using System;


[Serializable]
public class Game  {

	public static Game current;

}
