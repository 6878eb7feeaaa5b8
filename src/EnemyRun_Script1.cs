/*
 * Drives one enemy through seven waypoint Transforms in turn, walking toward the current one each
 * frame unless HudController.pauseBool is set. Within 1 unit of the waypoint, Update starts that
 * waypoint's coroutine. The coroutine turns the enemy toward targetOne or targetTwo and fires if
 * the cooldown has passed. After a delay it sets number to the next waypoint. The number field is
 * the only link between Update and the coroutines. After the first pass, the enemy patrols between
 * waypoints 6 and 7 for good.
 */
using UnityEngine;
using System.Collections;

public class EnemyRun_Script1 : MonoBehaviour {
	
	public GameObject targetOne;
	public GameObject targetTwo;
	public float rotationSpeed = 3f;
	/// <summary>
	/// This is the Time.time after which the next shot may start, and each shot pushes it
	/// currentFire seconds ahead. For example, a shot at 10 s with currentFire 1.5 blocks the next
	/// shot until 11.5 s.
	/// </summary>
	public float nextFire = 0.01f;
	public float currentFire = 1.5f;
	
	/// <summary>
	/// Set true at each shot and reset only in Start within this class.
	/// </summary>
	public bool fireOccur;
	
	private float next = 0.01f;
	private float current = 0.8f;
	
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	public Transform target6;
	public Transform target7;
	
	public float moveSpeed = 1f;
	
	public Animator EnemyBody;
	
	/// <summary>
	/// Current waypoint from 1 to 7, which picks the branch Update runs; only the wait coroutines
	/// change it.
	/// </summary>
	private int number = 1;
	// Use this for initialization
	void Start () {
	fireOccur = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	// The pause flag only stops movement here; a coroutine already waiting still advances number
	// when its delay ends.
	if (!HudController.pauseBool)
	{
	if (number == 1)
	{
	float dist = (target1.position - transform.position).magnitude;
	// Moves only while farther than 1 unit and triggers only when nearer; at exactly 1 unit
	// neither branch runs that frame.
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target1.position - transform.position;
	transform.LookAt(target1);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	// A new wait1 starts on every frame the enemy stays in range, so several can overlap. Each
	// aims and may fire, and the first to finish sets number to 2.
	StartCoroutine("wait1");
	}
	}
	else if (number == 2)
	{
	float dist = (target2.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target2.position - transform.position;
	transform.LookAt(target2);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	StartCoroutine("wait2");
	}
	}
	else if (number == 3)
	{
	float dist = (target3.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target3.position - transform.position;
	transform.LookAt(target3);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	StartCoroutine("wait3");
	}
	}
	else if (number == 4)
	{
	float dist = (target4.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target4.position - transform.position;
	transform.LookAt(target4);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	// Legs to waypoints 4 and 5 use twice moveSpeed.
	transform.position += transform.forward * (moveSpeed*2f) * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	StartCoroutine("wait4");
	}
	}
	else if (number == 5)
	{
	float dist = (target5.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target5.position - transform.position;
	transform.LookAt(target5);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * (moveSpeed*2f) * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	StartCoroutine("wait5");
	}
	
	}
	else if (number == 6)
	{
	float dist = (target6.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target6.position - transform.position;
	transform.LookAt(target6);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
	
	
	if (dist < 1f)
	{
	StartCoroutine("wait6");
	}
	
	}
	else if (number == 7)
	{
	float dist = (target7.position - transform.position).magnitude;
	if (dist > 1f)
	{
	EnemyBody.SetBool("fire_standing",false);
	Vector3 dir = target7.position - transform.position;
	transform.LookAt(target7);
	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
	transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
	
	if (dist < 1f)
	{
	StartCoroutine("wait7");
	}
	}
	
	}
	}
	
	/// <summary>
	/// Runs once per coroutine start, before the coroutine yields. The enemy turns toward targetOne
	/// every time, but fires only when the cooldown has elapsed.
	/// </summary>
	void EnemiesBehaviourScene1(){
	
	Vector3 dir = targetOne.transform.position - transform.position;
	transform.LookAt(targetOne.transform);
	transform.rotation = Quaternion.Slerp(transform.rotation, 
	Quaternion.LookRotation(dir),rotationSpeed*Time.deltaTime);
	if (Time.time>nextFire){
	
	nextFire = Time.time + currentFire;
	EnemyBody.SetBool("fire_standing",true);
	fireOccur = true;

	}
	}
	
	void EnemiesBehaviourScene2(){
	
	Vector3 dir = targetTwo.transform.position - transform.position;
	transform.LookAt(targetTwo.transform);
	transform.rotation = Quaternion.Slerp(transform.rotation, 
	Quaternion.LookRotation(dir),rotationSpeed*Time.deltaTime);
	if (Time.time>nextFire){
	
	nextFire = Time.time + currentFire;
	EnemyBody.SetBool("fire_standing",true);
	fireOccur = true;
	}
	}
	
	IEnumerator wait1(){
	EnemiesBehaviourScene1();
	yield return new WaitForSeconds(4);
	number = 2;
	}
	
	IEnumerator wait2(){
	EnemiesBehaviourScene1();
	yield return new WaitForSeconds(4);
	number = 3;
	}
	
	IEnumerator wait3(){
	EnemiesBehaviourScene1();
	// Waypoints 3 and 4 pause only half a second before moving on.
	yield return new WaitForSeconds(0.5f);
	number = 4;
	}
	
	IEnumerator wait4(){
	EnemiesBehaviourScene1();
	yield return new WaitForSeconds(0.5f);
	number = 5;
	}
	
	IEnumerator wait5(){
	EnemiesBehaviourScene2();
	yield return new WaitForSeconds(4);
	number = 6;
	}
	
	IEnumerator wait6(){
	EnemiesBehaviourScene2();
	yield return new WaitForSeconds(4);
	number = 7;
	}
	
	IEnumerator wait7(){
	EnemiesBehaviourScene2();
	yield return new WaitForSeconds(4);
	// Sends the enemy back to waypoint 6, so waypoints 6 and 7 repeat without end.
	number = 6;
	}
}
