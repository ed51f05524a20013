#!/usr/bin/env python3
"""Stand-in for the task service's web API used by the desktop client (BellaTra), for running and
testing on this machine, where the real service can't be had.

Everything is derived from the client code; every answer is built from the state kept here, nothing
is canned. Standard library only.

    python3 stubs/welrevo_standin.py [--port 8765] [--host 127.0.0.1] [--data FILE] [--changes FILE]
                                     [--day-first]

  POST /<action>.json        the API (client multipart, url-encoded form or GET query string)
  GET  /files/<id_note>/<name>  a note's uploaded file
  GET  /standin/state.json   the whole stored state (file bytes replaced by their size)
  GET  .../windows/changes.txt  the --changes file as text (404 without one), for any host
  Plain-HTTP requests of the client to other hosts arrive here as proxy requests (absolute URI) or
  direct ones (Host header): trackers (counted), the signup email check and the bug report (kept).

Replies are HTTP 200 JSON; an error is {"error":{"message":...}}. Text fields are HTML-encoded
because the client HTML-decodes every string it reads. Dates are "yyyy-MM-dd HH:mm:ss" (local time
of this machine); a deadline keeps the wall-clock time the client sent, its offset is dropped, so
the client's ApiDateTime == holds. With --data FILE the state is loaded at start and saved after
every change. --day-first reads an ambiguous numeric date like 03/04/2026 as day/month.
"""
import argparse
import base64
import copy
import html
import json
import mimetypes
import os
import re
import secrets
import sys
import threading
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

# The client's TaskRepeatingIntervalValue order (Day = 0 ... December = 23); replies use the name.
REPEAT = ["day", "week", "month", "year", "weekday", "sunday", "monday", "tuesday", "wednesday",
          "thursday", "friday", "saturday", "january", "february", "march", "april", "may", "june",
          "july", "august", "september", "october", "november", "december"]
MONTHS = {m[:3]: i + 1 for i, m in enumerate(REPEAT[12:])}
COLORS = ["#D9534F", "#F0AD4E", "#5CB85C", "#5BC0DE", "#428BCA", "#9B59B6", "#E67E22", "#7F8C8D"]
# Activity types. A record in a user's activity feed uses TaskActivityType (Create 1,
# SetResponsible 2, SetDeadline 3, SetDashboard 4, SetTag 5, RemoveTag 6, Complete 7, TitleChange
# 10, TaskStar 11); a notification uses NotifActivityType (UserJoin 1, UserLeave 2, TaskCreate 3,
# TaskResponsible 4, TaskNote 5, TaskComplete 6, TaskStar 8). 0 = the enum has no member for it.
PER_PAGE = 100


class ApiError(Exception):
    pass


def now():
    return datetime.now().strftime("%Y-%m-%d %H:%M:%S")


def parse_date(s, day_first=False):
    """Client dates -> 'yyyy-MM-dd HH:mm:ss' wall clock ('' for none); any offset is dropped."""
    s = s.strip()
    if not s:
        return ""
    h = mi = sec = 0
    m = re.match(r"(?:[A-Za-z]+,?\s+)?(\d{1,2})\s+([A-Za-z]{3})[A-Za-z]*\.?,?\s+(\d{4})(.*)$", s)
    if m:  # "ddd, dd MMM yyyy HH:mm:ss K"
        d, mo, y, rest = int(m.group(1)), MONTHS.get(m.group(2).lower()), int(m.group(3)), m.group(4)
    else:
        m = re.match(r"(\d{4})[-/.](\d{1,2})[-/.](\d{1,2})\.?(.*)$", s)
        if m:  # ISO-like "yyyy-MM-dd HH:mm:ss"
            y, mo, d, rest = int(m.group(1)), int(m.group(2)), int(m.group(3)), m.group(4)
        else:
            m = re.match(r"(\d{1,2})\s*([-/.])\s*(\d{1,2})\s*\2\s*(\d{2,4})\.?(.*)$", s)
            if not m:
                raise ApiError("Cannot read the date '%s'" % s)
            a, b, y, rest = int(m.group(1)), int(m.group(3)), int(m.group(4)), m.group(5)
            y += 2000 if y < 100 else 0
            if a > 12 or (b <= 12 and (day_first or m.group(2) != "/")):
                d, mo = a, b
            else:
                mo, d = a, b
    t = re.match(r"[\sT]*(\d{1,2})[:.](\d{2})(?:[:.](\d{2}))?(?:[.,]\d+)?\s*([AaPp])?", rest)
    if t:
        h, mi, sec = int(t.group(1)), int(t.group(2)), int(t.group(3) or 0)
        if t.group(4):
            h = h % 12 + (12 if t.group(4).lower() == "p" else 0)
    try:
        return datetime(y, mo or 0, d, h, mi, sec).strftime("%Y-%m-%d %H:%M:%S")
    except (TypeError, ValueError):
        raise ApiError("Cannot read the date '%s'" % s)


def parse_multipart(body, boundary):
    """The client's multipart: starts with CRLF and ends with the closing boundary line."""
    params, files = {}, []
    if body.startswith(b"--"):
        body = b"\r\n" + body
    for seg in body.split(b"\r\n--" + boundary.encode())[1:]:
        if seg.startswith(b"--"):
            break
        seg = seg[seg.find(b"\r\n") + 2:]
        head, _, data = seg.partition(b"\r\n\r\n")
        head = head.decode("utf-8", "replace")
        name = re.search(r'\bname="([^"]*)"', head)
        fname = re.search(r'\bfilename="([^"]*)"', head)
        if fname:
            files.append((fname.group(1), data))
        elif name:
            params.setdefault(name.group(1), []).append(data.decode("utf-8", "replace"))
    return params, files


class Params:
    def __init__(self, d, files):
        self.d, self.files = d, files

    def get(self, k, default=None):
        v = self.d.get(k)
        return v[0] if v else default

    def need(self, k):
        v = self.get(k)
        if v is None:
            raise ApiError("Missing parameter " + k)
        return v

    def title(self, why):
        """The title as sent (the client compares the echo with what it sent), never blank."""
        v = self.get("title", "")
        if not v.strip():
            raise ApiError(why)
        return v

    def int(self, k, default=None):
        v = self.get(k)
        if v is None or v.strip() == "":
            if default is None:
                raise ApiError("Missing parameter " + k)
            return default
        try:
            return int(float(v.replace(",", ".")))
        except ValueError:
            raise ApiError("Parameter %s is not a number" % k)

    def ids(self, k):
        return [int(v) for v in self.d.get(k, []) if v.strip().lstrip("-").isdigit()]


class Store:
    KINDS = ("users", "dashboards", "labels", "tasks", "notes", "activities")

    def __init__(self, path, day_first):
        self.path, self.day_first, self.lock = path, day_first, threading.RLock()
        self.s = {"next": {}, "accounts": [], "bug_reports": [], "trackers": {}, "email_checks": 0}
        for k in self.KINDS:
            self.s[k] = {}
        if path and os.path.exists(path):
            with open(path, encoding="utf-8") as f:
                self.s.update(json.load(f))

    def save(self):
        if self.path:
            tmp = self.path + ".tmp"
            with open(tmp, "w", encoding="utf-8") as f:
                json.dump(self.s, f)
            os.replace(tmp, self.path)

    def add(self, kind, obj):
        n = self.s["next"].get(kind, 1)
        self.s["next"][kind] = n + 1
        obj["id"] = n
        self.s[kind][str(n)] = obj
        return obj

    def obj(self, kind, i):
        return self.s[kind].get(str(i)) if i is not None else None

    def public_state(self):
        st = copy.deepcopy(self.s)
        for n in st["notes"].values():
            n["file_size"] = len(base64.b64decode(n.pop("file_b64", "") or ""))
        return st


# ---- serializers (the wrappers and field names the client parses) -------------------------------

def esc(s):
    return html.escape(str(s if s is not None else ""), quote=True)


def flag(b):
    return "1" if b else "0"


def user_json(u):
    return {"user": {"id_user": u["id"], "default_dashboard": u["default_dashboard"],
                     "firstname": esc(u["firstname"]), "lastname": esc(u["lastname"]),
                     "company": esc(u["company"]), "email": esc(u["email"]),
                     "timezone": esc(u["timezone"]), "facebook_id": u["facebook_id"],
                     "lang": esc(u["lang"]), "avatar": esc(u["avatar"]), "deleted": flag(u["deleted"])}}


def label_json(l):
    return {"label": {"id_label": l["id"], "id_dashboard": l["id_dashboard"], "id_creator": l["id_creator"],
                      "title": esc(l["title"]), "color": l["color"], "deleted": flag(l["deleted"]),
                      "time_create": l["time_create"], "time_lastchange": l["time_lastchange"]}}


class Api:
    def __init__(self, store, base_url):
        self.st, self.base = store, base_url

    # -- lookups and rules --
    def name(self, u):
        full = ("%s %s" % (u["firstname"], u["lastname"])).strip()
        return full or u["email"]

    def members(self, d):
        return d["users"] if d and not d["deleted"] else []

    def my_dashboards(self, uid):
        return [d for d in self.st.s["dashboards"].values() if uid in self.members(d)]

    def sees_task(self, t, uid):
        d = self.st.obj("dashboards", t["id_dashboard"])
        return uid in self.members(d) or uid in (t["id_creator"], t["id_responsible"])

    def sees_label(self, l, uid):
        if l["id_dashboard"] == -1:
            return l["id_creator"] == uid
        return uid in self.members(self.st.obj("dashboards", l["id_dashboard"]))

    def task(self, P, uid, live=True):
        t = self.st.obj("tasks", P.int("id_task"))
        if not t or not self.sees_task(t, uid):
            raise ApiError("Task not found")
        if live and t["deleted"]:
            raise ApiError("This task was deleted")
        return t

    def dashboard(self, P, uid, key="id_dashboard"):
        d = self.st.obj("dashboards", P.int(key))
        if not d or uid not in self.members(d):
            raise ApiError("Workspace not found")
        return d

    def label(self, P, uid):
        l = self.st.obj("labels", P.int("id_label"))
        if not l or not self.sees_label(l, uid):
            raise ApiError("Label not found")
        return l

    def other_user(self, i):
        u = self.st.obj("users", i)
        if not u or u["deleted"]:
            raise ApiError("User not found")
        return u

    def record(self, me, ttype, ntype, message, task=None, id_dashboard=0, also=()):
        """One feed activity for the change, and a notification for each other member."""
        if task:
            id_dashboard = task["id_dashboard"]
        base = {"id_task": task["id"] if task else 0, "id_creator": me["id"],
                "id_dashboard": max(id_dashboard, 0), "message": message, "time_create": now()}
        self.st.add("activities", dict(base, type=ttype, is_notification=False, read=True, id_user=0))
        to = set(self.members(self.st.obj("dashboards", id_dashboard))) | set(also)
        if task and task["id_responsible"]:
            to.add(task["id_responsible"])
        for uid in sorted(to - {me["id"], 0}):
            self.st.add("activities", dict(base, type=ntype, is_notification=True, read=False, id_user=uid))

    def touch(self, t, me):
        t["time_lastchange"], t["id_lastchange"] = now(), me["id"]

    def task_change(self, me, t, ttype, ntype, what):
        """Touch the task and record the change; {t} in what stands for the quoted title."""
        self.touch(t, me)
        self.record(me, ttype, ntype, self.name(me) + " " + what.replace("{t}", '"%s"' % t["title"]), task=t)
        return self.task_json(t, me)

    # -- serializers that need the state --
    def note_json(self, n):
        url = "%s/files/%d/%s" % (self.base, n["id"], quote(n["file_name"])) if n["file_name"] else ""
        return {"note": {"id_note": n["id"], "id_creator": n["id_creator"], "id_task_ext": n["id_task"],
                         "message": esc(n["message"]), "file_url": esc(url), "file_name": esc(n["file_name"]),
                         "time_create": n["time_create"], "time_lastchange": n["time_lastchange"]}}

    def task_json(self, t, me, deleted=None):
        labels = [self.st.obj("labels", i) for i in t["labels"]]
        notes = [n for n in self.st.s["notes"].values() if n["id_task"] == t["id"] and not n["deleted"]]
        return {"task": {
            "id_task": t["id"], "id_dashboard": t["id_dashboard"], "id_creator": t["id_creator"],
            "id_responsible": t["id_responsible"], "id_lastchange": t["id_lastchange"],
            "title": esc(t["title"]), "status": t["status"], "star": t["star"], "reminder": t["reminder"],
            "repeating_interval": t["repeating_interval"], "repeating_value": t["repeating_value"],
            "deleted": flag(t["deleted"] if deleted is None else deleted), "public": flag(t["public"]),
            "all_day": flag(t["all_day"]), "deadline": t["deadline"],
            "from": t["id_creator"] if t["id_responsible"] == me["id"] and t["id_creator"] != me["id"] else 0,
            "time_lastchange": t["time_lastchange"], "time_created": t["time_created"],
            "labels": [label_json(l) for l in labels if l and not l["deleted"]],
            "notes": [self.note_json(n) for n in sorted(notes, key=lambda n: -n["id"])]}}

    def dashboard_json(self, d, uid):
        member = uid in self.members(d)
        users = [self.st.obj("users", i) for i in d["users"]]
        return {"dashboard": {"id_dashboard": d["id"], "id_creator": d["id_creator"], "title": esc(d["title"]),
                              "write_ok": flag(member), "time_lastchange": d["time_lastchange"],
                              "status": 1 if member else -1, "deleted": flag(not member),
                              "smart_labels": flag(d["smart_labels"]), "needs_upgrade": "0",
                              "users": [user_json(u) for u in users if u]}}

    def activity_json(self, a):
        return {"activity": {"id_activity": a["id"], "id_task": a["id_task"], "id_creator": a["id_creator"],
                             "id_dashboard": a["id_dashboard"], "message": esc(a["message"]), "type": a["type"],
                             "time_create": a["time_create"], "is_notification": flag(a["is_notification"]),
                             "read": flag(a["read"])}}

    def stats(self):
        return {"stats": {"result": "true"}}

    # -- dispatch --
    def call(self, action, P):
        """Returns (reply, changed)."""
        fn = getattr(self, "a_" + action.replace("/", "__"), None)
        if fn is None:
            raise ApiError("Unknown action " + action)
        if action in ("users/login", "users/signup"):
            return fn(P)
        token = P.get("token", "")
        acc = next((a for a in self.st.s["accounts"] if token and token in a["tokens"]), None)
        if not acc:
            raise ApiError("Invalid or missing token, please log in again")
        return fn(P, self.st.obj("users", acc["id_user"]))

    # -- users --
    def a_time(self, P, me):
        return {"time": {"value": now()}}, False

    def a_users__signup(self, P):
        email = P.need("email").strip()
        if not re.match(r"[^@\s]+@[^@\s]+$", email):
            raise ApiError("Please give a valid email address")
        if any(a["email"].lower() == email.lower() for a in self.st.s["accounts"]):
            raise ApiError("This email is already registered")
        if not P.get("password"):
            raise ApiError("Please choose a password")
        u = self.st.add("users", {"email": email, "firstname": P.get("firstname", ""),
                                  "lastname": P.get("lastname", ""), "company": "",
                                  "timezone": P.get("timezone", ""), "lang": "en",
                                  "facebook_id": P.int("fbuid", 0), "avatar": "", "deleted": False,
                                  "default_dashboard": 0})
        self.st.s["accounts"].append({"email": email, "password": P.get("password"), "id_user": u["id"],
                                      "tokens": []})
        first = u["firstname"].strip()
        d = self.new_dashboard(u, "%s's workspace" % first if first else "My workspace")
        u["default_dashboard"] = d["id"]
        return user_json(u), True

    def a_users__login(self, P):
        if P.get("fb_uid"):
            raise ApiError("Facebook login is not available on this stand-in")
        email, pw = P.get("email", "").strip().lower(), P.get("password", "")
        acc = next((a for a in self.st.s["accounts"] if a["email"].lower() == email), None)
        if not acc or acc["password"] != pw:
            raise ApiError("Wrong email or password")
        token = secrets.token_hex(16)
        acc["tokens"].append(token)
        return {"login": {"token": token, "email": esc(acc["email"])}}, True

    def a_users__view(self, P, me):
        i = P.int("id_colleague", 0)
        return user_json(self.other_user(i) if i > 0 else me), False

    def colleagues(self, me):
        """Members of the user's workspaces, and creators/responsibles of tasks the user sees."""
        ids = {i for d in self.my_dashboards(me["id"]) for i in d["users"]}
        ids |= {i for t in self.st.s["tasks"].values() if self.sees_task(t, me["id"])
                for i in (t["id_creator"], t["id_responsible"])}
        ids -= {me["id"], 0}
        return [self.st.obj("users", i) for i in sorted(ids)]

    def a_users__colleagues(self, P, me):
        return {"users": [user_json(u) for u in self.colleagues(me)]}, False

    def a_users__set_default_dashboard(self, P, me):
        me["default_dashboard"] = self.dashboard(P, me["id"])["id"]
        return user_json(me), True

    def a_users__set_timezone(self, P, me):
        me["timezone"] = P.need("timezone")
        return user_json(me), True

    # -- activities --
    def activities(self, P, me, notifications):
        last, dash = P.int("last_id", 0), P.int("id_dashboard", 0)
        out = []
        for a in self.st.s["activities"].values():
            if a["is_notification"] != notifications or a["id"] <= last:
                continue
            if dash > 0 and a["id_dashboard"] != dash:
                continue
            if notifications:
                ok = a["id_user"] == me["id"]
            else:
                t = self.st.obj("tasks", a["id_task"])
                ok = (a["id_creator"] == me["id"] or (t is not None and self.sees_task(t, me["id"]))
                      or me["id"] in self.members(self.st.obj("dashboards", a["id_dashboard"])))
            if ok:
                out.append(a)
        return sorted(out, key=lambda a: -a["id"])

    def a_activities__show_activities(self, P, me):
        return {"activities": [self.activity_json(a) for a in self.activities(P, me, False)]}, False

    def a_activities__show_notifications(self, P, me):
        return {"activities": [self.activity_json(a) for a in self.activities(P, me, True)]}, False

    def a_activities__notifications_set_read(self, P, me):
        upto = P.int("last_id", 0)
        for a in self.activities(Params({"id_dashboard": P.d.get("id_dashboard", [])}, []), me, True):
            if upto <= 0 or a["id"] <= upto:
                a["read"] = True
        return self.a_activities__show_notifications(Params({}, []), me)[0], True

    # -- tasks --
    def a_tasks__show_list(self, P, me):
        page, since = max(P.int("page", 1), 1), parse_date(P.get("since", ""), self.st.day_first)
        rows, changed = [], False
        for t in sorted(self.st.s["tasks"].values(), key=lambda t: t["id"]):
            if since and t["time_lastchange"] < since:
                continue
            if self.sees_task(t, me["id"]):
                rows.append((t, None))
                if me["id"] not in t["seen_by"]:
                    t["seen_by"].append(me["id"])
                    changed = True
            elif me["id"] in t["seen_by"]:  # no longer visible to this user: the client must drop it
                rows.append((t, True))
        rows = rows[(page - 1) * PER_PAGE: page * PER_PAGE]
        return {"tasks": [self.task_json(t, me, deleted) for t, deleted in rows]}, changed

    def a_tasks__view(self, P, me):
        return self.task_json(self.task(P, me["id"], live=False), me), False

    def a_tasks__access(self, P, me):
        t = self.task(P, me["id"], live=False)
        ids = set(self.members(self.st.obj("dashboards", t["id_dashboard"])))
        ids |= {t["id_creator"], t["id_responsible"]} - {0}
        return {"users": [user_json(self.st.obj("users", i)) for i in sorted(ids)]}, False

    a_tasks__privacy = a_tasks__access

    def repeating(self, v):
        v = (v or "").strip().lower()
        if v in ("null", "none"):  # the client's NULL member, lower-cased
            return ""
        if v.lstrip("-").isdigit():
            return REPEAT[int(v)] if 0 <= int(v) < len(REPEAT) else ""
        v = v[:-1] if v.endswith("s") and v[:-1] in REPEAT[:5] else v
        if v and v not in REPEAT:
            raise ApiError("Unknown repeating interval " + v)
        return v

    def usable_labels(self, ids, me, keep=()):
        out = []
        for i in ids:  # labels already on the task may stay, others must be visible to the user
            l = self.st.obj("labels", i)
            if not l or l["deleted"] or (i not in keep and not self.sees_label(l, me["id"])):
                raise ApiError("Label %d not found" % i)
            if i not in out:
                out.append(i)
        return out

    def a_tasks__create(self, P, me):
        title = P.title("A task needs a title")
        i = P.int("id_dashboard", 0)
        d = self.dashboard(P, me["id"]) if i > 0 else self.st.obj("dashboards", me["default_dashboard"])
        if not d or me["id"] not in self.members(d):
            d = (self.my_dashboards(me["id"]) or [None])[0]
        if not d:
            raise ApiError("You have no workspace to put the task in")
        resp = P.int("id_responsible", 0)
        if resp > 0:
            self.other_user(resp)
        status = P.int("status", 1)
        t = self.st.add("tasks", {
            "id_dashboard": d["id"], "id_creator": me["id"], "id_responsible": max(resp, 0),
            "id_lastchange": me["id"], "title": title, "status": status if status in (1, 2) else 1,
            "star": P.int("star", 0), "reminder": P.int("reminder", 0),
            "repeating_interval": self.repeating(P.get("repeating_interval")),
            "repeating_value": P.int("repeating_value", 0), "deleted": False, "public": False,
            "all_day": P.get("all_day", "0") == "1",
            "deadline": parse_date(P.get("deadline", ""), self.st.day_first),
            "time_created": now(), "time_lastchange": now(),
            "labels": self.usable_labels(P.ids("id_label[]"), me), "seen_by": [me["id"]]})
        return self.task_change(me, t, 1, 3, "created {t}"), True

    def a_tasks__delete(self, P, me):
        t = self.task(P, me["id"])
        t["deleted"] = True
        self.task_change(me, t, 0, 0, "deleted {t}")
        return self.stats(), True

    def a_tasks__set_title(self, P, me):
        t = self.task(P, me["id"])
        title = P.title("A task needs a title")
        t["title"] = title
        return self.task_change(me, t, 10, 0, "renamed a task to {t}"), True

    def a_tasks__set_status(self, P, me):
        t = self.task(P, me["id"])
        status = P.int("status")
        if status not in (1, 2):
            raise ApiError("Status must be 1 (undone) or 2 (done)")
        t["status"] = status
        if status == 2:
            return self.task_change(me, t, 7, 6, "completed {t}"), True
        return self.task_change(me, t, 0, 0, "reopened {t}"), True

    def a_tasks__set_star(self, P, me):
        t = self.task(P, me["id"])
        t["star"] = max(P.int("star"), 0)
        return self.task_change(me, t, 11, 8, "starred {t}" if t["star"] else "unstarred {t}"), True

    def a_tasks__set_responsible(self, P, me):
        t = self.task(P, me["id"])
        u = self.other_user(P.int("id_responsible"))
        t["id_responsible"] = u["id"]
        return self.task_change(me, t, 2, 4, "made %s responsible for {t}" % self.name(u)), True

    def a_tasks__unset_responsible(self, P, me):
        t = self.task(P, me["id"])
        t["id_responsible"] = 0
        return self.task_change(me, t, 2, 0, "removed the responsible of {t}"), True

    def a_tasks__set_workspace(self, P, me):
        t = self.task(P, me["id"])
        d = self.dashboard(P, me["id"])
        t["id_dashboard"] = d["id"]
        # labels belong to a workspace (or to the overview, -1): others fall off the moved task
        t["labels"] = [i for i in t["labels"] if (self.st.obj("labels", i) or {}).get("id_dashboard") in (d["id"], -1)]
        return self.task_change(me, t, 4, 0, 'moved {t} to "%s"' % d["title"]), True

    def a_tasks__set_deadline(self, P, me):
        t = self.task(P, me["id"])
        deadline = parse_date(P.need("deadline"), self.st.day_first)
        if not deadline:
            raise ApiError("Missing deadline")
        t["deadline"], t["all_day"] = deadline, P.get("all_day", "0") == "1"
        return self.task_change(me, t, 3, 0, "set the deadline of {t} to %s" % deadline[:10 if t["all_day"] else 16]), True

    def a_tasks__unset_deadline(self, P, me):
        t = self.task(P, me["id"])
        t["deadline"] = ""
        return self.task_change(me, t, 3, 0, "removed the deadline of {t}"), True

    def a_tasks__set_reminder(self, P, me):
        t = self.task(P, me["id"])
        r = P.int("reminder")
        if not 0 <= r <= 8:
            raise ApiError("Reminder must be 0 to 8")
        t["reminder"] = r
        return self.task_change(me, t, 0, 0, "changed the reminder of {t}"), True

    def a_tasks__set_repeating(self, P, me):
        t = self.task(P, me["id"])
        t["repeating_interval"] = self.repeating(P.need("repeating_interval"))
        t["repeating_value"] = P.int("repeating_value", 0)
        return self.task_change(me, t, 0, 0, "made {t} repeat every %d %s" % (t["repeating_value"], t["repeating_interval"])), True

    def a_tasks__unset_repeating(self, P, me):
        t = self.task(P, me["id"])
        t["repeating_interval"], t["repeating_value"] = "", 0
        return self.task_change(me, t, 0, 0, "stopped repeating {t}"), True

    def a_tasks__change_labels(self, P, me):
        t = self.task(P, me["id"])
        new = self.usable_labels(P.ids("id_label[]"), me, keep=t["labels"])
        added, removed = set(new) - set(t["labels"]), set(t["labels"]) - set(new)
        t["labels"] = new
        self.touch(t, me)
        for ids, typ, what in ((added, 5, "added the label %s to {t}"), (removed, 6, "removed the label %s from {t}")):
            if ids:
                names = ", ".join(self.st.obj("labels", i)["title"] for i in sorted(ids))
                self.task_change(me, t, typ, 0, what % names)
        return self.task_json(t, me), True

    def a_tasks__note_create(self, P, me):
        t = self.task(P, me["id"])
        fname, data = P.files[0] if P.files else ("", b"")
        fname = os.path.basename(fname.replace("\\", "/"))
        message = P.get("message", "")
        if not message.strip() and not fname:
            raise ApiError("A note needs a message or a file")
        n = self.st.add("notes", {"id_task": t["id"], "id_creator": me["id"], "message": message,
                                  "file_name": fname, "file_b64": base64.b64encode(data).decode(),
                                  "deleted": False, "time_create": now(), "time_lastchange": now()})
        self.task_change(me, t, 0, 5, "added a note to {t}")
        return self.note_json(n), True

    def note(self, P, me):
        n = self.st.obj("notes", P.int("id_note"))
        t = n and self.st.obj("tasks", n["id_task"])
        if not t or not self.sees_task(t, me["id"]):
            raise ApiError("Note not found")
        return n, t

    def a_tasks__note_view(self, P, me):
        return self.note_json(self.note(P, me)[0]), False

    def a_tasks__note_delete(self, P, me):
        n, t = self.note(P, me)
        if n["deleted"]:
            raise ApiError("This note was deleted")
        n["deleted"], n["time_lastchange"] = True, now()
        self.task_change(me, t, 0, 0, "deleted a note of {t}")
        return self.stats(), True

    # -- labels --
    def a_labels__show_list(self, P, me):
        dash = P.int("id_dashboard", 0)
        out = []
        for l in sorted(self.st.s["labels"].values(), key=lambda l: l["id"]):
            if dash > 0 and l["id_dashboard"] not in (dash, -1):
                continue
            if self.sees_label(l, me["id"]):
                out.append(label_json(l))
            elif l["id_dashboard"] > 0 and me["id"] in self.st.obj("dashboards", l["id_dashboard"])["left"]:
                out.append(label_json(dict(l, deleted=True)))
        return {"labels": out}, False

    def a_labels__view(self, P, me):
        return label_json(self.label(P, me["id"])), False

    def label_change(self, me, l, what):
        l["time_lastchange"] = now()
        self.record(me, 0, 0, '%s %s "%s"' % (self.name(me), what, l["title"]), id_dashboard=l["id_dashboard"])

    def a_labels__create(self, P, me):
        title = P.title("A label needs a title")
        dash = P.int("id_dashboard", -1)
        dash = -1 if dash <= 0 else self.dashboard(P, me["id"])["id"]
        n = self.st.s["next"].get("labels", 1)
        l = self.st.add("labels", {"id_dashboard": dash, "id_creator": me["id"], "title": title,
                                   "color": COLORS[(n - 1) % len(COLORS)], "deleted": False,
                                   "time_create": now(), "time_lastchange": now()})
        self.label_change(me, l, "created the label")
        return label_json(l), True

    def a_labels__set_title(self, P, me):
        l = self.label(P, me["id"])
        title = P.title("A label needs a title")
        if l["deleted"]:
            raise ApiError("This label was deleted")
        l["title"] = title
        self.label_change(me, l, "renamed a label to")
        return label_json(l), True

    def a_labels__delete(self, P, me):
        l = self.label(P, me["id"])
        l["deleted"] = True
        for t in self.st.s["tasks"].values():
            if l["id"] in t["labels"]:
                t["labels"].remove(l["id"])
                self.touch(t, me)
        self.label_change(me, l, "deleted the label")
        return self.stats(), True

    # -- dashboards (workspaces) --
    def new_dashboard(self, me, title):
        return self.st.add("dashboards", {"id_creator": me["id"], "title": title, "users": [me["id"]],
                                          "left": [], "smart_labels": False, "deleted": False,
                                          "time_lastchange": now()})

    def dash_change(self, me, d, ttype, ntype, what, also=()):
        d["time_lastchange"] = now()
        self.record(me, ttype, ntype, '%s %s "%s"' % (self.name(me), what, d["title"]),
                    id_dashboard=d["id"], also=also)
        return self.dashboard_json(d, me["id"])

    def a_dashboards__show_list(self, P, me):
        ds = [d for d in sorted(self.st.s["dashboards"].values(), key=lambda d: d["id"])
              if me["id"] in d["users"] or me["id"] in d["left"]]
        return {"dashboards": [self.dashboard_json(d, me["id"]) for d in ds]}, False

    def a_dashboards__view(self, P, me):
        return self.dashboard_json(self.dashboard(P, me["id"]), me["id"]), False

    def a_dashboards__access(self, P, me):
        d = self.dashboard(P, me["id"])
        return {"users": [user_json(self.st.obj("users", i)) for i in d["users"]]}, False

    def a_dashboards__create(self, P, me):
        title = P.title("A workspace needs a title")
        return self.dash_change(me, self.new_dashboard(me, title), 0, 0, "created the workspace"), True

    def a_dashboards__set_title(self, P, me):
        d = self.dashboard(P, me["id"])
        title = P.title("A workspace needs a title")
        d["title"] = title
        return self.dash_change(me, d, 0, 0, "renamed a workspace to"), True

    def a_dashboards__set_smart_labels(self, P, me):
        d = self.dashboard(P, me["id"])
        d["smart_labels"] = P.get("value", "0") == "1"
        return self.dash_change(me, d, 0, 0, "changed the smart labels of"), True

    def invite(self, me, d, u):
        if u["id"] not in d["users"]:
            d["users"].append(u["id"])
            if u["id"] in d["left"]:
                d["left"].remove(u["id"])
            return self.dash_change(me, d, 0, 1, "added %s to the workspace" % self.name(u), also=[u["id"]])
        return self.dashboard_json(d, me["id"])

    def a_dashboards__invite_user_by_email(self, P, me):
        d, email = self.dashboard(P, me["id"]), P.need("email").strip().lower()
        acc = next((a for a in self.st.s["accounts"] if a["email"].lower() == email), None)
        if not acc:
            raise ApiError("No account uses the email " + email)
        return self.invite(me, d, self.other_user(acc["id_user"])), True

    def a_dashboards__invite_user_by_id(self, P, me):
        d = self.dashboard(P, me["id"])
        return self.invite(me, d, self.other_user(P.int("id_user_to"))), True

    def fix_default(self, uid, d):
        u = self.st.obj("users", uid)
        if u and u["default_dashboard"] == d["id"]:
            u["default_dashboard"] = next((x["id"] for x in self.my_dashboards(uid)), 0)

    def a_dashboards__leave(self, P, me):
        d = self.dashboard(P, me["id"])
        d["users"].remove(me["id"])
        d["left"].append(me["id"])
        delegate = P.int("id_user_delegate", 0)
        if d["id_creator"] == me["id"] and d["users"]:
            d["id_creator"] = delegate if delegate in d["users"] else d["users"][0]
        if not d["users"]:
            d["deleted"] = True
        self.fix_default(me["id"], d)
        self.dash_change(me, d, 0, 2, "left the workspace")
        return self.stats(), True

    def a_dashboards__delete(self, P, me):
        d = self.dashboard(P, me["id"])
        if d["id_creator"] != me["id"]:
            raise ApiError("Only the creator of a workspace can delete it")
        self.dash_change(me, d, 0, 0, "deleted the workspace")
        d["deleted"] = True
        for t in self.st.s["tasks"].values():
            if t["id_dashboard"] == d["id"] and not t["deleted"]:
                t["deleted"] = True
                self.touch(t, me)
        for l in self.st.s["labels"].values():
            if l["id_dashboard"] == d["id"]:
                l["deleted"], l["time_lastchange"] = True, now()
        d["left"] += [i for i in d["users"] if i not in d["left"]]
        for uid in d["users"]:
            self.fix_default(uid, d)
        return self.stats(), True


# ---- HTTP ----------------------------------------------------------------------------------------

class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "StandIn/1"
    store = api = changes = None

    def log_request(self, code="-", size="-"):
        pass

    def log(self, what):
        sys.stderr.write("%s %s %s %s -> %s\n" % (datetime.now().strftime("%H:%M:%S"),
                                                  self.command, self.host_path, self.extra, what))

    def send(self, code, body, ctype="application/json; charset=utf-8", what=None):
        if isinstance(body, (dict, list)):
            body = json.dumps(body).encode()
        elif isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)
        self.log(what or "%d (%d bytes)" % (code, len(body)))

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            out = b""
            while True:
                n = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if n == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass
                    return out
                out += self.rfile.read(n)
                self.rfile.readline()
        n = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(n) if n else b""

    def do_CONNECT(self):
        self.host_path, self.extra = self.path, ""
        self.close_connection = True
        self.send(501, "This stand-in serves plain HTTP only\n", "text/plain", "501 (https tunnel refused)")

    def do_HEAD(self):
        self.do_GET()

    def do_POST(self):
        self.do_GET()

    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").rsplit(":", 1)[0]).lower()
        path, self.extra = url.path or "/", ""
        self.host_path = (host or "-") + path
        body = self.read_body()
        try:
            if path == "/standin/state.json":
                with self.store.lock:
                    return self.send(200, self.store.public_state())
            if path.startswith("/files/"):
                return self.file(path)
            if path.endswith("/windows/changes.txt"):
                if not self.changes or not os.path.exists(self.changes):
                    return self.send(404, "no update list\n", "text/plain")
                with open(self.changes, "rb") as f:
                    return self.send(200, f.read(), "text/plain")
            if host.startswith("tracker.") or path in ("/pdtv_install", "/pdtv_signup"):
                with self.store.lock:
                    tr = self.store.s["trackers"]
                    tr[path] = tr.get(path, 0) + 1
                    self.store.save()
                return self.send(200, "OK\n", "text/plain", "200 tracker %s #%d" % (path, tr[path]))
            if path == "/ajax/signup/signup.php":
                return self.email_check(self.form(body, url.query))
            if path.startswith("/pdtv_bug"):
                return self.bug_report(self.form(body, url.query))
            if path.endswith(".json"):
                return self.call_api(path.strip("/")[:-5], url.query, body)
            self.send(404, {"error": {"message": "Nothing here: " + path}})
        except (ConnectionError, BrokenPipeError):
            raise
        except Exception as e:  # keep serving; show what went wrong
            self.send(200, {"error": {"message": esc("Stand-in failure: %r" % e)}}, what="INTERNAL %r" % e)

    def form(self, body, query):
        d = parse_qs(query, keep_blank_values=True)
        for k, v in parse_qs(body.decode("utf-8", "replace"), keep_blank_values=True).items():
            d.setdefault(k, []).extend(v)
        return d

    def file(self, path):
        parts = path.split("/", 3)
        with self.store.lock:
            n = self.store.obj("notes", parts[2]) if len(parts) > 2 and parts[2].isdigit() else None
            if not n or n["deleted"] or not n["file_name"] or unquote(parts[3] if len(parts) > 3 else "") != n["file_name"]:
                return self.send(404, "no such file\n", "text/plain")
            data = base64.b64decode(n["file_b64"])
        self.send(200, data, mimetypes.guess_type(n["file_name"])[0] or "application/octet-stream")

    def email_check(self, form):
        email = (form.get("email") or [""])[0].strip().lower()
        self.extra = email
        with self.store.lock:
            self.store.s["email_checks"] += 1
            taken = any(a["email"].lower() == email for a in self.store.s["accounts"])
        fields = [{"field": "email", "message": "This email is already registered"}] if taken else []
        self.send(200, {"datas": {"fields": fields}}, what="200 email %s" % ("taken" if taken else "free"))

    def bug_report(self, form):
        with self.store.lock:
            rep = {k: v[0] if len(v) == 1 else v for k, v in form.items()}
            rep["id"], rep["time_received"] = len(self.store.s["bug_reports"]) + 1, now()
            self.store.s["bug_reports"].append(rep)
            self.store.save()
        self.send(200, {"bug_report": {"id": rep["id"], "received": rep["time_received"]}},
                  what="200 bug report #%d" % rep["id"])

    def call_api(self, action, query, body):
        self.extra = action
        ctype = self.headers.get("Content-Type", "")
        m = re.search(r'boundary="?([^";]+)"?', ctype)
        if "multipart/form-data" in ctype and m:
            d, files = parse_multipart(body, m.group(1))
            for k, v in parse_qs(query, keep_blank_values=True).items():
                d.setdefault(k, []).extend(v)
        else:
            d, files = self.form(body, query), []
        P = Params(d, files)
        with self.store.lock:
            try:
                reply, changed = self.api.call(action, P)
                if changed:
                    self.store.save()
                what = "200 ok" + (" (saved)" if changed else "")
            except ApiError as e:
                reply, what = {"error": {"message": esc(str(e))}}, "200 error: %s" % e
        self.send(200, reply, what=what)


def main():
    ap = argparse.ArgumentParser(description=__doc__.split("\n\n")[0])
    ap.add_argument("--port", type=int, default=8765)
    ap.add_argument("--host", default="127.0.0.1")
    ap.add_argument("--data", help="JSON file to load at start and save after every change")
    ap.add_argument("--changes", help="text file served as the update list (changes.txt)")
    ap.add_argument("--day-first", action="store_true", help="read 03/04/2026 as 3 April")
    a = ap.parse_args()
    if not (a.host.startswith("127.") or a.host in ("localhost", "::1")):
        ap.error("--host must be a loopback address: this stand-in is for this machine only")
    Handler.store = Store(a.data, a.day_first)
    Handler.api = Api(Handler.store, "http://%s:%d" % (a.host, a.port))
    Handler.changes = a.changes
    srv = ThreadingHTTPServer((a.host, a.port), Handler)
    srv.daemon_threads = True
    sys.stderr.write("stand-in listening on http://%s:%d/ (data: %s)\n" % (a.host, a.port, a.data or "memory only"))
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
