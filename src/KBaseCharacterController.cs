/*
 * Base Unity component for a physics character moving on the x/y plane. Awake, Start and
 * FixedUpdate forward to virtual OnCreate, OnStart and OnUpdate, which subclasses extend. OnCreate
 * finds the input and Rigidbody components and hands this controller to the movement and jump
 * details. On each fixed step those details read the input and call back into Push, SetXVelocity
 * and SetYVelocity. OnCollisionStay turns each contact into a KBaseCollisionEvent.
 * OnHandleCollision then resets the jump count on landing, or applies wall slide and wall jump.
 */
using UnityEngine;

public abstract class KBaseCharacterController: MonoBehaviour {

    public KBaseCharacterMovementDetails kMovementDetails;
    public KBaseCharacterJumpDetails kJumpDetails;
    public KBaseCharacterWallDetails kWallDetails;
    protected KBaseCharacterControllerInput kControllerInput;
    protected Rigidbody kRigidbodyOfTheController;
    protected Collider kColliderOfTheController;

    protected bool kIsGrounded;
    [HideInInspector]
    public int kJumpCount;
    public KBaseCharacterControllerInput GetInput(){ 
        return kControllerInput;
    }

    public void Awake(){
        OnCreate();
    }

    public void Start(){
        OnStart();
    }

    public void FixedUpdate(){
        OnUpdate();
    }

    protected virtual void OnCreate(){
        // Both components are looked up on this same GameObject; every Rigidbody helper below
        // checks for null and does nothing without one.
        kControllerInput = GetComponent<KBaseCharacterControllerInput>();
        kRigidbodyOfTheController = GetComponent<Rigidbody>();

        // Runs in Awake, so both details hold the controller before the first FixedUpdate calls
        // their OnUpdate.
        kMovementDetails.OnInit(this);
        kJumpDetails.OnInit(this);
    }

    protected virtual void OnStart(){
        // Starting at zero makes the first jump use kJumpHeight rather than kDoubleJumpHeight.
        kJumpCount = 0;
    }

    protected virtual void OnUpdate(){
        // Movement runs before jump in each step, so a jump's vertical velocity is set after that
        // step's horizontal force.
        kMovementDetails.OnUpdate();
        kJumpDetails.OnUpdate();
    }

    protected virtual void OnChangeOfDirection(float direction) {

    }

    protected virtual void OnHandleCollision(KBaseCollisionEvent collision){
        // An upward contact normal means something is underneath; clearing the count lets the jump
        // details allow one jump again, or two with double jump.
        if (collision.fromBottom) {
            kIsGrounded = true;
            kJumpCount = 0;
        }

        // A side contact while holding a direction and falling sets a fixed downward speed,
        // which gives the wall slide; a rising jump is kept.
        if(collision.fromRight || collision.fromLeft){
            //wall stuffs
            if(kControllerInput.x != 0 && kRigidbodyOfTheController != null && kRigidbodyOfTheController.velocity.y < 0){
                // Only y is overwritten, so horizontal motion along the wall is kept.
                SetYVelocity(-1 * kWallDetails.kWallSlideVelocity);
            }

            if(kWallDetails.kCanWallJump && kControllerInput.jumpButtonDown){
                // Angle in degrees counted from +x: 60 pushes up and to the right, 120 pushes up and
                // to the left.
                float angle = collision.fromLeft? 120f : 60f;
                ImpluseInDirection(angle, kWallDetails.kWallJumpForce);
            }
        }
    }

    public virtual void Push(float dirx, float diry, float magnitude){
        if(kRigidbodyOfTheController != null){
            // ForceMode.Force is applied over the physics step and divided by mass, while the
            // Impulse variant below changes velocity at once; z is always 0, so the body is never
            // pushed off the plane.
            kRigidbodyOfTheController.AddForce(new Vector3(magnitude * dirx, magnitude * diry, 0), ForceMode.Force);
        }
    }

    public virtual void PushInDirection(float angle, float speed){
        // Degrees become radians for a unit direction scaled by the magnitude, e.g. angle 90 gives
        // (0, 1) and angle 180 gives (-1, 0).
        Push(Mathf.Cos(Mathf.PI/180 * angle), Mathf.Sin(Mathf.PI/180*angle), speed);
    }

    public virtual void Impulse(float dirx, float diry, float magnitude){
        if(kRigidbodyOfTheController != null){
            kRigidbodyOfTheController.AddForce(new Vector3(magnitude * dirx, magnitude * diry, 0), ForceMode.Impulse);
        }
    }

    public virtual void ImpluseInDirection(float angle, float speed){
        Impulse(Mathf.Cos(Mathf.PI/180 * angle), Mathf.Sin(Mathf.PI/180*angle), speed);
    }

    public virtual void SetLocation(float x, float y){
        if(kRigidbodyOfTheController != null){
            // z is forced to 0, so the character stays on the z = 0 plane.
            kRigidbodyOfTheController.MovePosition(new Vector3(x, y, 0));
        }
    }

    public virtual void SetVeloticy(float angle, float speed){
    }

    public void SetIgnoreGravity(bool state){
        if(kRigidbodyOfTheController != null){
            kRigidbodyOfTheController.useGravity = state;
        }
    }

    public virtual void GetX(){

    }

    /// <summary>
    /// Without a Rigidbody this reports 0, so the movement details treat the character as standing
    /// still.
    /// </summary>
    public virtual float GetXVelocity(){
        if(kRigidbodyOfTheController != null){
           return kRigidbodyOfTheController.velocity.x;
        }
        return 0;
    }

    public virtual void SetX(float x){
        if(kRigidbodyOfTheController != null){

        }
    }

    public virtual void SetXVelocity(float dx){

        if(kRigidbodyOfTheController != null){
            // Vector3 is a struct, so the copy must be written back after x changes; y and z are
            // kept.
            Vector3 velocity = kRigidbodyOfTheController.velocity;
            velocity.x = dx;
            kRigidbodyOfTheController.velocity = velocity;
        }
    }


    public virtual void SetXAccelerate(float dx){

    }

    public virtual void GetY(){

    }

    public virtual void GetYVelocity(){

    }

    public virtual void SetY(){

    }

    public virtual void SetYVelocity(float dy){
        if(kRigidbodyOfTheController != null){
            Vector3 velocity = kRigidbodyOfTheController.velocity;
            velocity.y = dy;
            kRigidbodyOfTheController.velocity = velocity;
        }
    }

    public virtual void SetYAccelerate(float dx){

    }


    public virtual void OnCollisionStay(Collision collision){
        // Each contact raises its own event, so touching a floor and a wall in one collision is
        // handled twice.
        for (var i = 0; i < collision.contacts.Length; i++){
            var contact = collision.contacts[i];
            KBaseCollisionEvent collisionEvent = new KBaseCollisionEvent();
            // Unity's Vector3 equality is approximate, so only near-axis normals set a flag; a
            // sloped normal sets none, and the event is still passed on with every flag false.
            if(contact.normal == Vector3.left){
                collisionEvent.fromLeft = true;
            }
            if(contact.normal == Vector3.right){
                collisionEvent.fromRight = true;
            }
            if(contact.normal == Vector3.up){
                collisionEvent.fromBottom = true;
            }
            if(contact.normal == Vector3.down){
                collisionEvent.fromTop = true;
            }
            OnHandleCollision(collisionEvent);
        }
    }


}
